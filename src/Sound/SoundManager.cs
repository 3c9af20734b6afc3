/*
 * Plays sound effects on a fixed pool of AudioSource channels on the main camera. CreateChannels
 * and LoadSounds must run before any Play or Stop call. Play first looks up the clip. It then
 * reuses a channel that last played the same id or takes an idle one. The master volume is stored
 * here and pushed to every channel, and each channel multiplies it by its own volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Log;
using Domain.Model;
using Domain.Repository;
using UnityEngine;

namespace Sound
{
	public class SoundManager : ISoundManager
	{
		/// <summary>
		/// Fixed pool size; when every channel is busy, a new sound is dropped with a warning.
		/// </summary>
		private const int ChannelsCount = 24;
		private const int NotFound = -1;
		private const string SoundFxFolderName = "Sfx/";

		private ChannelSlot[] _channels;
		private Dictionary<SoundsId, AudioClip> _clips;
		private readonly ISoundConfigRepository _soundConfigRepository;
		/// <summary>
		/// Starts at 1 so clip volumes apply unchanged until SetVolume is called.
		/// </summary>
		private float _masterVolume = 1f;

		public SoundManager(ISoundConfigRepository soundConfigRepository)
		{
			_soundConfigRepository = soundConfigRepository;
		}

		public void CreateChannels()
		{
			_channels = new ChannelSlot[ChannelsCount];
			for (var i = 0; i < ChannelsCount; i++)
			{
				// Every call adds another set of AudioSources to the main camera, so it should run
				// once.
				_channels[i] = new ChannelSlot(Camera.main.gameObject.AddComponent<AudioSource>());
			}
		}

		public void LoadSounds()
		{
			// ToDictionary throws if two configs share a SoundId.
			_clips = _soundConfigRepository.GetAll().ToDictionary(ExtractSoundId, SoundConfigToAudioClip);
		}

		private SoundsId ExtractSoundId(SoundConfig soundConfig)
		{
			return soundConfig.SoundId;
		}

		private AudioClip SoundConfigToAudioClip(SoundConfig soundConfig)
		{
			// Resources.Load returns null for a missing path; Play rejects such entries with a
			// warning.
			return (AudioClip) Resources.Load(SoundFxFolderName + soundConfig.Path);
		}

		/// <summary>
		/// Each shorter overload fetches the config and fills the parameters not given from it.
		/// </summary>
		public void Play(SoundsId soundId)
		{
			var sound = _soundConfigRepository.Get(soundId);
			Play(soundId, sound.Action, sound.Volume, sound.Loop, sound.Delay);
		}

		public void Play(SoundsId soundId, SoundActions action)
		{
			var sound = _soundConfigRepository.Get(soundId);
			Play(soundId, action, sound.Volume, sound.Loop, sound.Delay);
		}

		public void Play(SoundsId soundId, SoundActions action, float volume)
		{
			var sound = _soundConfigRepository.Get(soundId);
			Play(soundId, action, volume, sound.Loop, sound.Delay);
		}

		public void Play(SoundsId soundId, SoundActions action, float volume, bool loop)
		{
			var sound = _soundConfigRepository.Get(soundId);
			Play(soundId, action, volume, loop, sound.Delay);
		}

		public void Play(SoundsId soundId, SoundActions action, float volume, bool loop, float delay)
		{
			if (!_clips.ContainsKey(soundId) || _clips[soundId] == null)
			{
				DLog.WarningFormat(
					"SoundID {0} doesnt exist. Did you set the correct id value in the config data set?",
					soundId);
				return;
			}

			var channel = NotFound;

			// An Overlap play always takes a free channel, so the same sound can overlap itself on
			// several channels.
			if (action != SoundActions.Overlap)
			{
				// Finds the first channel whose last sound had this id, whether or not it is still
				// playing. With actions other than IgnoreIfPlaying and Replace, that channel is
				// simply restarted with the new settings.
				channel = GetChannelIdxBySoundId(soundId);
				if (channel != NotFound)
				{
					var channelSlot = _channels[channel];
					if (action == SoundActions.IgnoreIfPlaying && channelSlot.IsPlaying())
					{
						return;
					}
					if (action == SoundActions.Replace)
					{
						channelSlot.Stop();
					}
				}
			}

			// With no channel found for this id, the first idle channel is used.
			channel = channel != NotFound ? channel : GetEmptyChannelIdx();

			if (channel == NotFound)
			{
				DLog.WarningFormat(
					"There is not an available channel for soundID {0} . Did you set the correct ChannelCount value?",
					soundId);
				return;
			}

			_channels[channel].Play(soundId, _clips[soundId], volume, _masterVolume, loop, delay);
		}

		public void StopBySoundId(SoundsId soundId)
		{
			foreach (var channel in _channels)
			{
				// Id stays set after a sound ends, so this may also stop channels that are already
				// silent.
				if (channel.Id == soundId)
				{
					channel.Stop();
				}
			}
		}

		public void StopAll()
		{
			_channels.ForEach(channel => channel.Stop());
		}

		public void PauseAll()
		{
			_channels.ForEach(channel => channel.Pause());
		}

		public void UnPauseAll()
		{
			_channels.ForEach(channel => channel.UnPause());
		}

		public bool IsPlaying(SoundsId id)
		{
			foreach (var channel in _channels)
			{
				if (channel.Id == id && channel.IsPlaying())
				{
					return true;
				}
			}
			return false;
		}

		public void SetVolume(float newVolume)
		{
			// Exact float comparison; any change, however small, is applied to all channels.
			if (newVolume.Equals(_masterVolume))
			{
				return;
			}
			_masterVolume = newVolume;
			_channels.ForEach(channel => channel.SetMasterVolume(_masterVolume));
		}

		private int GetEmptyChannelIdx()
		{
			for (var i = 0; i < ChannelsCount; i++)
			{
				// AudioSource.isPlaying is false while paused, so a paused channel counts as idle
				// and can be taken by a new sound.
				if (!_channels[i].IsPlaying())
				{
					return i;
				}
			}
			return NotFound;
		}

		private int GetChannelIdxBySoundId(SoundsId id)
		{
			for (var i = 0; i < ChannelsCount; i++)
			{
				if (_channels[i].Id == id)
				{
					return i;
				}
			}
			return NotFound;
		}

		/// <summary>
		/// Wraps one AudioSource and remembers the last sound id it played and its two volume
		/// factors.
		/// </summary>
		private class ChannelSlot
		{
			private readonly AudioSource _channel;
			public SoundsId Id;
			private float _volume;
			private float _masterVolume;

			public ChannelSlot(AudioSource channel)
			{
				_channel = channel;
				_channel.playOnAwake = false;
			}

			public void Play(SoundsId id, AudioClip clip, float volume, float masterVolume, bool loop, float delay)
			{
				Id = id;
				_masterVolume = masterVolume;
				_channel.clip = clip;
				_channel.loop = loop;
				_channel.PlayDelayed(delay);
				// Volume is set after PlayDelayed starts; effective volume is clip volume times
				// master, e.g. 0.5 × 0.8 = 0.4.
				SetVolume(volume);
			}

			public bool IsPlaying()
			{
				return _channel.isPlaying;
			}

			public void Stop()
			{
				_channel.Stop();
			}

			public void Pause()
			{
				_channel.Pause();
			}

			public void UnPause()
			{
				_channel.UnPause();
			}

			public void SetVolume(float volume)
			{
				_volume = volume;
				UpdateVolume();
			}

			public void SetMasterVolume(float masterVolume)
			{
				_masterVolume = masterVolume;
				UpdateVolume();
			}

			private void UpdateVolume()
			{
				_channel.volume = _volume*_masterVolume;
			}
		}
	}
}
