/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class MOClient : MonoBehaviour 
{
	void Start ()
	{
	}
	
	void Update () 
    {
	}
}
