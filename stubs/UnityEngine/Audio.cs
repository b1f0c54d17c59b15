// A plain stand-in for the Unity engine: audio clips and sources, with the spectrum of what plays. Nothing is heard.
using System;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Hamming }

	public class AudioClip : Object
	{
		float[] data = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool SetData(float[] values, int offsetSamples)
		{
			Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
			return true;
		}

		internal float Sample(int index, int channel) { return index >= 0 && index < samples ? data[index * channels + channel] : 0; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioHighPassFilter : Behaviour { }

	public class AudioSource : Behaviour
	{
		const int OutputRate = 48000;
		AudioClip current;
		[NonSerialized] bool playing;
		[NonSerialized] float position;

		/// <summary>
		/// A new clip stops the source and starts from 0.
		/// </summary>
		public AudioClip clip
		{
			get { return current; }
			set
			{
				if (value != current) Stop();
				current = value;
			}
		}
		public float time { get { return position; } set { position = value; } }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = current != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; position = 0; }

		internal void Tick(float deltaTime)
		{
			if (!playing) return;
			position += deltaTime;
			if (position >= current.length) Stop();
		}

		/// <summary>
		/// The magnitudes of a windowed Fourier transform of twice as many samples as bins, taken
		/// from the current time at the output rate (48 kHz, so a bin is about 23 Hz with 1024
		/// bins); zeros when nothing plays.
		/// </summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!playing) return;
			int n = samples.Length * 2;
			double[] re = new double[n], im = new double[n];
			for (int i = 0; i < n; i++)
			{
				double w = window == FFTWindow.Hamming ? 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / (n - 1)) : 1;
				re[i] = current.Sample((int)((position + (double)i / OutputRate) * current.frequency), channel) * w;
			}
			Fft(re, im);
			for (int k = 0; k < samples.Length; k++)
				samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / n);
		}

		static void Fft(double[] re, double[] im)
		{
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j)
				{
					(re[i], re[j]) = (re[j], re[i]);
					(im[i], im[j]) = (im[j], im[i]);
				}
			}
			for (int len = 2; len <= n; len <<= 1)
				for (int i = 0; i < n; i += len)
					for (int k = 0; k < len / 2; k++)
					{
						double a = -2 * Math.PI * k / len, wr = Math.Cos(a), wi = Math.Sin(a);
						int p = i + k, q = i + k + len / 2;
						double xr = re[q] * wr - im[q] * wi, xi = re[q] * wi + im[q] * wr;
						re[q] = re[p] - xr;
						im[q] = im[p] - xi;
						re[p] += xr;
						im[p] += xi;
					}
		}
	}
}
