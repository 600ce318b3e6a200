/*
 * A clip plus the volume it starts playing at, for one short effect.
 */
using UnityEngine;

namespace ZennoNix.Audio
{
	[System.Serializable]
	public class SoundEffect
	{
		public AudioClip source;
		public float volume = 1f;
	}
}
