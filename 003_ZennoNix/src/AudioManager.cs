/*
 * Central audio player for the game. It keeps a mixer with a pool of effect channels plus two
 * looping sources, one for music and one for ambient, all added to the singleton's own object when
 * it initializes. PlaySound maps an Effects value to a SoundEffect from the clips table and hands
 * it to the mixer, while PlayMusic and PlayAmbient take a StreamedAudio track. Each frame, Update
 * copies the IsSoundOn and IsMusicOn flags onto the sources and lets the mixer recycle finished
 * channels.
 */
using UnityEngine;
using log4net;

using ZennoNix.Audio;

public class AudioManager : GameObjectGameSingleton<AudioManager>
{
	private static ILog LOG = LogManager.GetLogger(typeof(AudioManager)); 

	/// <summary>
	/// Effect identifiers. Not every value has a clip mapped in PlaySound, and unmapped values only
	/// log a warning.
	/// </summary>
	public enum Effects
	{
		ButtonClick,
		ButtonSell,
		ButtonBuy,
		ButtonFixItem,
		CollectResources,
		ClearPlant,
		ServeClientMan1,
		ServeClientMan2,
		ServeClientMan3,
		ServeClientMan4,
		ServeClientMan5,
		ServeClientMan6,
		ConstructBuilding,
		SpeedupBuilding,
		RemoveBuilding,
		FishAddedToLake,
		FishRemovedFromLake,
		FishCollectionComplete,
		EpicWinPopup,
		QuestReceivedPopup,
		WarningPopup,
		BadFishingResultPopup,
		OtherPopups,
		SubquestCompleted,
		NewMessageReceived,
		ChumEnded,
		FishfinderDepleted,
		Cast,
		ReelIn,
		ReelInAggressive,
		ReelOut,
		FishAggressive,
		FishBite,
		FishCalm,
		DangerTention,
		DangerLength
	}

	/// <summary>
	/// Per-effect clip table that PlaySound reads. A field left null plays nothing.
	/// </summary>
	public AudioClips clips;
	
	SoundEffectsMixer m_effectsMixer;
	
	AudioSource m_musicSource, m_ambientSource;
	
	/// <summary>
	/// These flags can be changed at any time, but they reach the sources on the next Update rather
	/// than when they are set.
	/// </summary>
	public bool IsSoundOn = true;
	public bool IsMusicOn = true;
	
	protected override void InitSingletonInstance()
	{
		m_effectsMixer = new SoundEffectsMixer(gameObject, 8); // create 8 channels for effects
		
		m_musicSource = gameObject.AddComponent("AudioSource") as AudioSource;
		m_musicSource.playOnAwake = false;

		m_ambientSource = gameObject.AddComponent("AudioSource") as AudioSource;
		m_ambientSource.playOnAwake = false;
		
		// Saved preferences override the field defaults of true.
		IsSoundOn = PrefsManager.IsSoundOn;
		IsMusicOn = PrefsManager.IsMusicOn;
	}
	
	public void Update()
	{
		CheckOnOffToggle();
		
		m_effectsMixer.Update();
	}
	
	private void CheckOnOffToggle()
	{
		m_effectsMixer.IsMuted = !IsSoundOn;
		
		m_musicSource.mute = !IsMusicOn;
		
		// Ambient audio follows the sound flag, not the music flag.
		m_ambientSource.mute = !IsSoundOn;
	}
	
	/// <summary>
	/// Music and ambient exclude each other: starting one stops the other and clears its clip.
	/// Pause and Resume test that clip to decide which source to touch.
	/// </summary>
	public void PlayMusic(StreamedAudio track)
	{
		m_musicSource.clip = track.Source;
		m_musicSource.volume = track.Volume;
		m_musicSource.Play();
		m_musicSource.loop = true;
		
		m_ambientSource.Stop();
		m_ambientSource.clip = null;
	}
	
	public void PlayAmbient(StreamedAudio track)
	{
		m_ambientSource.clip = track.Source;
		m_ambientSource.volume = track.Volume;
		m_ambientSource.Play();
		m_ambientSource.loop = true;
		
		m_musicSource.Stop();
		m_musicSource.clip = null;
	}

	public void Pause()
	{
		if (m_musicSource.clip != null) {
			m_musicSource.Pause();
		}
		
		if (m_ambientSource.clip != null) {
			m_ambientSource.Pause();
		}
	}

	public void Resume()
	{
		if (m_musicSource.clip != null) {
			m_musicSource.Play();
		}
		
		if (m_ambientSource.clip != null) {
			m_ambientSource.Play();
		}
	}
	
	public void PlaySound(Effects a_sound)
	{
		// This returns before the mixer is reached, so a disabled sound never takes a channel.
		if (!IsSoundOn) {
			return;
		}
		
		SoundEffect clip = null;
		bool isPersistent = false;
		
		if( a_sound == Effects.ButtonClick)
		{
			clip = clips.m_sound_buttonClick;
		}
		else if( a_sound == Effects.ButtonSell)
		{
			clip = clips.m_sound_buttonSell;
		}
		else if( a_sound == Effects.ButtonBuy)
		{
			clip = clips.m_sound_buttonBuy;
		}
		else if( a_sound == Effects.ButtonFixItem)
		{
			clip = clips.m_sound_buttonFix;
		}
		else if( a_sound == Effects.CollectResources)
		{
			clip = clips.m_sound_collectResources;
		}
		else if (a_sound == Effects.ServeClientMan1 ||
			a_sound == Effects.ServeClientMan2 ||
			a_sound == Effects.ServeClientMan3 ||
			a_sound == Effects.ServeClientMan4 ||
			a_sound == Effects.ServeClientMan5) {
			clip = clips.m_sound_collectResources;
		}
		else if( a_sound == Effects.ConstructBuilding)
		{
			clip = clips.m_sound_constructBuilding;
		}
		else if( a_sound == Effects.RemoveBuilding)
		{
			clip = clips.m_sound_removeBuilding;
		}
		
		// popups
		else if (a_sound == Effects.EpicWinPopup)
		{
			clip = clips.m_sound_epicWin;
		}
		else if (a_sound == Effects.QuestReceivedPopup)
		{
			clip = clips.m_sound_questReceived;
		}
		else if (a_sound == Effects.WarningPopup)
		{
			clip = clips.m_sound_warningPopup;
		}
		else if (a_sound == Effects.BadFishingResultPopup)
		{
			clip = clips.m_sound_badFishingResult;
		}
		else if (a_sound == Effects.OtherPopups)
		{
			clip = clips.m_sound_otherPopups;
		}
		
		// fishing
		else if (a_sound == Effects.ReelIn)
		{
			clip = clips.m_sound_ReelIn;
		}
		else if (a_sound == Effects.ReelInAggressive)
		{
			clip = clips.m_sound_ReelInAggressive;
		}
		else if (a_sound == Effects.FishAggressive)
		{
			clip = clips.m_sound_FishAggressive;
			isPersistent = true; // this sound shoul always be played without compressing
		}
		else if (a_sound == Effects.FishBite)
		{
			clip = clips.m_sound_FishBite;
		}
		
		
		else
		{
			LOG.Warn("This sound is not implemented: " + a_sound.ToString());
		}

		
		// A persistent effect keeps its channel and its volume in the mixer when later effects
		// start, while other effects can be scaled down or replaced.
		if (clip != null) {
			m_effectsMixer.PlayEffect(clip, isPersistent);
		}
	}
}
