/*
 * Serializable set of SoundEffect slots that AudioManager.PlaySound picks from by effect. Several
 * Effects values have no slot here.
 */
using UnityEngine;

namespace ZennoNix.Audio
{
	[System.Serializable]
	public class AudioClips
	{
		/// <summary>
		/// Each slot pairs a clip with the volume it starts at when the mixer plays it.
		/// </summary>
		public SoundEffect m_sound_buttonClick;
		public SoundEffect m_sound_buttonSell;
		public SoundEffect m_sound_buttonBuy;
		public SoundEffect m_sound_buttonFix;
		/// <summary>
		/// Also used for the ServeClientMan effects.
		/// </summary>
		public SoundEffect m_sound_collectResources;
		public SoundEffect m_sound_constructBuilding;
		public SoundEffect m_sound_removeBuilding;
		public SoundEffect m_sound_epicWin;
		public SoundEffect m_sound_warningPopup;
		public SoundEffect m_sound_questReceived;
		public SoundEffect m_sound_badFishingResult;
		public SoundEffect m_sound_otherPopups;
		public SoundEffect m_sound_ReelIn;
		public SoundEffect m_sound_ReelInAggressive;
		public SoundEffect m_sound_FishAggressive;
		public SoundEffect m_sound_FishBite;
	}
}
