/*
 * Fixed pool of AudioSource channels for overlapping short effects. A channel moves from the free
 * list to the busy list when played, and back once Update finds it has stopped. With no free
 * channel, the earliest-added non-persistent busy channel is reused. Each new effect scales down
 * the non-persistent sounds already playing, so older sounds fade under newer ones.
 */
using UnityEngine;
using System.Collections.Generic;
using log4net;

namespace ZennoNix.Audio
{
	public class SoundEffectsMixer
	{
		private class Channel
		{
			public AudioSource source;
			public bool isPersistent;
		}
		
		static ILog LOG = LogManager.GetLogger(typeof(SoundEffectsMixer));
		/// <summary>
		/// Example: if A, B and C start in turn at volume 1 and all are still playing, A ends at
		/// 0.64, B at 0.8 and C at 1.
		/// </summary>
		static float COMPRESS_COEFF = 0.8f; // this value is used to change channel volume after new sounds appear
		
		bool m_isMuted;
		public bool IsMuted {
			get {
				return m_isMuted;
			}
			set {
				// The change check matters because AudioManager sets this every frame. Free
				// channels are muted too, so a later effect starts muted.
				if (m_isMuted != value) {
					m_isMuted = value;
					
					foreach (var channel in freeChannels) {
						channel.source.mute = m_isMuted;
					}
					foreach (var channel in busyChannels) {
						channel.source.mute = m_isMuted;
					}
				}
			}
		}
		
		List<Channel> freeChannels;
		List<Channel> busyChannels;
		List<Channel> finishedChannels;
		
		public SoundEffectsMixer(GameObject audioSourceHost, int channelsCount)
		{
			freeChannels = new List<Channel>();
			busyChannels = new List<Channel>();
			finishedChannels = new List<Channel>();
			
			for (int i = 0; i < channelsCount; i++) {
				var newSource = audioSourceHost.AddComponent("AudioSource") as AudioSource;
				newSource.loop = false;
				newSource.playOnAwake = false;
				
				if (newSource != null) {
					var chanel = new Channel();
					chanel.source = newSource;
					freeChannels.Add(chanel);
				};
			}
			
			if (freeChannels.Count < channelsCount) {
				LOG.Warn(string.Format("Have created only {0} channels of {1}", freeChannels.Count, channelsCount));
			}
		}
		
		public void Update()
		{
			FreeFinishedChannels();
		}
		
		public void PlayEffect(SoundEffect effect, bool persistent)
		{
			Channel channel = null;
			if (freeChannels.Count > 0) {
				channel = freeChannels[0];
				freeChannels.RemoveAt(0);
			}
			else if (busyChannels.Count > 0) {
				// The first non-persistent channel is taken and its current sound is cut off. If
				// every busy channel is persistent, the effect is dropped. The break leaves the
				// loop right after Remove, before the enumerator advances.
				foreach (var testedChannel in busyChannels) {
					if (!testedChannel.isPersistent) {
						channel = testedChannel;
						busyChannels.Remove(testedChannel);
						break;
					}
				}
			}
			
			if (channel != null) {
				// This runs before the chosen channel joins the busy list, so only sounds already
				// playing are scaled and the new one starts at its own volume.
				CompressChannels();
				
				channel.isPersistent = persistent;
				busyChannels.Add(channel);
				
				channel.source.volume = effect.volume;
				channel.source.clip = effect.source;
				channel.source.Play();
			}
		}
		
		private void CompressChannels()
		{
			for (int i = 0; i < busyChannels.Count; i++) {
				if (! busyChannels[i].isPersistent) {
					busyChannels[i].source.volume *= COMPRESS_COEFF;
				}
			}
		}
		
		// frees busy channels with finished sounds
		private void FreeFinishedChannels()
		{
			// Finished channels are collected first because busyChannels cannot be modified while
			// it is being enumerated.
			finishedChannels.Clear();
			
			foreach (var channel in busyChannels) {
				if (!channel.source.isPlaying) {
					finishedChannels.Add(channel);
				}
			}
			
			foreach (var channel in finishedChannels) {
				channel.source.clip = null;
				busyChannels.Remove(channel);
				freeChannels.Add(channel);
			}
		}
	}
}
