// Stand-in for the Unity engine's audio: clips hold samples, sources keep their state, and the
// microphone hears the WAV file that the host sets; no sound goes out.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		private float[] m_data;

		public int channels { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_data = new float[lengthSamples * channels];
			clip.channels = channels;
			return clip;
		}

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(m_data, offsetSamples, data, 0, Math.Min(data.Length, m_data.Length - offsetSamples));
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, m_data, offsetSamples, Math.Min(data.Length, m_data.Length - offsetSamples));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float time;

		public float pitch = 1;

		public bool loop;

		public Audio.AudioMixerGroup outputAudioMixerGroup = new Audio.AudioMixerGroup();

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = clip != null;
		}
	}

	public static class Microphone
	{
		/// <summary>
		/// The 16-bit PCM WAV file that the host set as the microphone's input.
		/// </summary>
		public static string m_input = null;

		/// <summary>
		/// A clip of lengthSec seconds holding the input's first channel at the asked frequency,
		/// silence where there is none.
		/// </summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			AudioClip clip = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false);
			if (m_input == null || !File.Exists(m_input))
			{
				return clip;
			}
			byte[] wav = File.ReadAllBytes(m_input);
			int channels = 1;
			int rate = frequency;
			int pos = 12;
			while (pos + 8 <= wav.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(wav, pos + 10);
					rate = BitConverter.ToInt32(wav, pos + 12);
				}
				else if (id == "data")
				{
					size = Math.Min(size, wav.Length - pos - 8);
					int frames = size / (2 * channels);
					List<float> samples = new List<float>();
					for (long i = 0; i < (long)frames * frequency / rate && i < lengthSec * frequency; i++)
					{
						int frame = (int)(i * rate / frequency);
						samples.Add(BitConverter.ToInt16(wav, pos + 8 + frame * 2 * channels) / 32768f);
					}
					clip.SetData(samples.ToArray(), 0);
					break;
				}
				pos += 8 + size + (size & 1);
			}
			return clip;
		}

		public static void End(string deviceName)
		{
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup
	{
		public AudioMixer audioMixer = new AudioMixer();
	}

	public class AudioMixer
	{
		private Dictionary<string, float> m_values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_values[name] = value;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
}
