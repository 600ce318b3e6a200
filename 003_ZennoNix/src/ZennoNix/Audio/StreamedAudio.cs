using UnityEngine;

namespace ZennoNix.Audio
{
	/// <summary>
	/// A clip played on one of the audio manager's streaming sources (music, ambient).
	/// </summary>
	public interface StreamedAudio
	{
		AudioClip Source { get; }

		float Volume { get; }
	}
}
