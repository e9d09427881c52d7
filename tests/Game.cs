/*
 * Runs the game's scenes for one test on a data folder of its own and drives them through Shell's
 * text commands. The constructor starts the scenes and steps frames until the main scene is
 * reached; Run then executes commands and returns their console output, while Find, Text and Shown
 * read the scene by object path. Wav writes the tone file that the mic command takes as input.
 * Dispose resets the pointer and microphone input and clears the scene, so that the next test
 * starts empty.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's scene on a data folder of its own, driven by the example's commands.
/// </summary>
public class Game : IDisposable
{
	public string m_dir;

	public Game(string server = "http://127.0.0.1:9/", int channel = 0, string dir = null)
	{
		// Reset on each start, so decimal text such as "wait 0.5" reads with a dot even after a
		// test switched the culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Without dir a new folder named by a GUID is used; passing an existing dir starts on data
		// already saved there.
		m_dir = dir ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Scenes.Start(m_dir, server, channel);
		// At most 30 frames are stepped; no error is raised if App_Main is not reached by then.
		for (int i = 0; i < 30 && Host.scene != "App_Main"; i++)
		{
			Host.Frame(Shell.FrameTime);
		}
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	public string Run(params string[] lines)
	{
		// Console output is redirected only while the commands run and is restored in finally,
		// even when a command throws.
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in lines)
			{
				Shell.Run(line);
			}
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}

	public static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	public static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	public static bool Shown(string path)
	{
		return Find(path).activeSelf;
	}

	/// <summary>
	/// A mono 16-bit WAV of a 440 Hz tone at the given peak.
	/// </summary>
	public string Wav(float peak, float seconds)
	{
		int rate = 22050;
		int n = (int)(rate * seconds);
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		w.Write("RIFF".ToCharArray());
		// For 5 seconds n is 110250, so the data holds 220500 bytes and the RIFF size is 36 more;
		// byte rate is rate*2 and block align 2 for mono 16-bit.
		w.Write(36 + n * 2);
		w.Write("WAVEfmt ".ToCharArray());
		w.Write(16);
		w.Write((short)1);
		w.Write((short)1);
		w.Write(rate);
		w.Write(rate * 2);
		w.Write((short)2);
		w.Write((short)16);
		w.Write("data".ToCharArray());
		w.Write(n * 2);
		for (int i = 0; i < n; i++)
		{
			w.Write((short)(peak * 32767 * Math.Sin(i * 2 * Math.PI * 440 / rate)));
		}
		Directory.CreateDirectory(m_dir);
		string path = Path.Combine(m_dir, "input.wav");
		File.WriteAllBytes(path, ms.ToArray());
		return path;
	}

	public void Dispose()
	{
		Input.m_buttons[0] = false;
		Microphone.m_input = null;
		Host.Clear();
		if (Directory.Exists(m_dir))
		{
			Directory.Delete(m_dir, true);
		}
	}
}
