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
}
