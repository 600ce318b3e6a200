/*
 * Starts its assigned track as looping music when the object starts.
 */
using UnityEngine;

using ZennoNix.Audio;

public class MusicStarter : MonoBehaviour
{
	public MusicTrack track;
	
	private void Start ()
	{
		AudioManager.GetInstance().PlayMusic(track);
	}
}
