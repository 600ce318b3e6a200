/*
 * Inspector-editable StreamedAudio for music, exposing its clip and volume (default 1) read-only.
 */
using UnityEngine;

namespace ZennoNix.Audio
{
	[System.Serializable]
	public class MusicTrack: StreamedAudio
	{
		public AudioClip source;
		public float volume = 1f;

		public AudioClip Source
		{
			get {
				return source;
			}
		}
		public float Volume
		{
			get {
				return volume;
			}
		}
	}
}
