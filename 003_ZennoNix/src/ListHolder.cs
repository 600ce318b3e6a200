using UnityEngine;

/// <summary>
/// No fields or behaviour; it can only mark a GameObject.
/// </summary>
public class ListHolder : MonoBehaviour {

	public ListHolder()
	{
	}
	
	// Use this for initialization
	public void Start () {
	
	}
	
}
