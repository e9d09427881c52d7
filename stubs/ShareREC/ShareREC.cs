// Plain stand-in for the screen-recording and sharing SDK (a device and social services): the
// recorder calls its handlers at once, and sharing prints what would be shared.
using System;

namespace cn.sharerec
{
	public class ShareREC
	{
		public delegate void OnRecorderStarted();

		public delegate void OnRecorderStopped();

		public static OnRecorderStarted OnRecorderStartedHandler = null;

		public static OnRecorderStopped OnRecorderStoppedHandler = null;

		private static string m_text = string.Empty;

		private static string m_platform = string.Empty;

		public static void StartRecorder()
		{
			if (OnRecorderStartedHandler != null)
			{
				OnRecorderStartedHandler();
			}
		}

		public static void StopRecorder()
		{
			if (OnRecorderStoppedHandler != null)
			{
				OnRecorderStoppedHandler();
			}
		}

		public static void SetText(string text)
		{
			m_text = text;
		}

		public static void AddCustomPlatform(string name)
		{
			m_platform = name;
		}

		public static void ShowShare()
		{
			Console.WriteLine("ShareREC share: video, text \"" + m_text + "\", platform " + m_platform);
		}
	}
}
