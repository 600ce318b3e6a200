/*
 * Deactivates this object and all its children at startup on weak devices.
 */
using UnityEngine;

public class DisableObjectForWeakDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (DeviceProperties.isDeveiceWeak())
        {
            gameObject.SetActiveRecursively(false);
        }
	}
}
