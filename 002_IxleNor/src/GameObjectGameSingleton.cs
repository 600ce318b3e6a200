using UnityEngine;

abstract public class GameObjectGameSingleton<T> : MonoBehaviour where T : GameObjectGameSingleton<T> {
	private static T _instance = null;

	/// <summary>
	/// Unity calls Awake when the object loads, and each subclass decides here how it registers
	/// itself.
	/// </summary>
	protected void Awake() {
        InitSingletonInstance();
	}

	abstract protected void InitSingletonInstance();

	/// <summary>
	/// Finds the object holding T, or creates one named after T, and keeps it across scene loads.
	/// </summary>
	public static T GetInstance() {
		if (_instance == null) {
			_instance = (T)FindObjectOfType(typeof(T));
			if (_instance == null) {
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			DontDestroyOnLoad(_instance.gameObject);
		}
		return _instance;
	}
}
