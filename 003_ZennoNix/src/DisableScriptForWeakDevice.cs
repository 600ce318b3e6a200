/*
 * Turns off the assigned script at startup on weak devices; an unassigned field is ignored.
 */
using UnityEngine;

public class DisableScriptForWeakDevice : MonoBehaviour {

    public MonoBehaviour scriptToDisable;
    
	// Use this for initialization
	void Start () {
        if (scriptToDisable != null && DeviceProperties.isDeveiceWeak())
        {
            scriptToDisable.enabled = false;
        }
	}
}
