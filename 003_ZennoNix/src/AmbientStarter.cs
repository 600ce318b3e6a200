/*
 * Starts the configured ambient track through AudioManager when the object runs Start.
 */
using ZennoNix.Audio;
using UnityEngine;

public class AmbientStarter : MonoBehaviour 
{
	public AmbientEffect track;
	
	void Start()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlayAmbient(track);
	}
}
