using UnityEngine;

/// <summary>
/// Like GameObjectGameSingleton, but the object lives for one scene only.
/// </summary>
abstract public class GameObjectSceneSingleton<T> : MonoBehaviour where T : GameObjectSceneSingleton<T> {
	private static T _instance = null;

	protected void Awake() {
		InitSingletonInstance();
	}

	abstract protected void InitSingletonInstance();

	/// <summary>
	/// Finds the object holding T in the scene, or creates one named after T.
	/// </summary>
	public static T GetInstance() {
		if (_instance == null) {
			_instance = (T)FindObjectOfType(typeof(T));
			if (_instance == null) {
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
		}
		return _instance;
	}
}
