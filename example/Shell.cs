// Runs the typed commands of the host, one a line, each followed by one frame.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each command works on live objects found by path with GameObject.Find. Every command except an
/// unknown one ends with one Host.Frame, so its effect shows before the next line is read.
/// </summary>
public static class Shell
{
	/// <summary>
	/// One frame of game time, 1/30 second, used for every Host.Frame that the shell and Program
	/// run.
	/// </summary>
	public const float FrameTime = 1f / 30;

	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		// Splits into at most three words: the command, usually a path, then the rest of the line
		// kept whole, so "type Login/user a b" types "a b".
		string[] w = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 2 ? w[2] : null;
		switch (w[0])
		{
			case "click":
				// A button inside a hidden panel cannot be clicked, as it could not be on screen.
				if (!find(w[1]).activeInHierarchy)
				{
					throw new ArgumentException(w[1] + " is not shown");
				}
				find(w[1]).GetComponent<UIButtonMessage>().OnClick();
				break;
			case "type":
				find(w[1]).GetComponent<UIInput>().value = rest ?? string.Empty;
				break;
			case "slide":
				find(w[1]).GetComponent<UIProgressBar>().value = float.Parse(rest, CultureInfo.InvariantCulture);
				break;
			case "call":
				call(find(w[1]), rest);
				break;
			case "touch":
				// The press stays down across frames until an untouch command.
				Input.m_buttons[0] = true;
				Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture), 0);
				break;
			case "untouch":
				Input.m_buttons[0] = false;
				break;
			case "mic":
				Microphone.m_input = w[1];
				break;
			case "wait":
				// Seconds become whole frames: n minus one run here and the last runs after the
				// switch. "wait 1" gives 30 frames, 29 here plus 1, and "wait 0" still runs that
				// one frame.
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); i > 1; i--)
				{
					Host.Frame(FrameTime);
				}
				break;
			case "show":
				show(w[1]);
				break;
			default:
				// Returns before the frame, so an unknown command leaves the game where it was.
				Console.WriteLine("unknown command: " + w[0]);
				return;
		}
		Host.Frame(FrameTime);
	}

	private static GameObject find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			throw new ArgumentException("no object " + path);
		}
		return go;
	}

	/// <summary>
	/// "METHOD [ARG]" on the first script of the object that has the method, public or private.
	/// </summary>
	private static void call(GameObject go, string what)
	{
		// Without an argument w has one entry, so a method that takes a parameter must be given
		// one.
		string[] w = what.Split(new char[] { ' ' }, 2);
		// Scripts on children come back too but are skipped, so only the object's own scripts are
		// searched, in the order they are returned.
		foreach (MonoBehaviour mb in go.transform.GetComponentsInChildren<MonoBehaviour>())
		{
			MethodInfo m = Host.FindMethod(mb.GetType(), w[0]);
			if (mb.gameObject != go || m == null)
			{
				continue;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length > 0)
			{
				Type t = ps[0].ParameterType;
				// Only the first parameter gets a value: an enum by member name, anything else by
				// Convert with invariant culture ("0.5" to a float). Any further parameters are
				// passed as null.
				args[0] = t.IsEnum ? Enum.Parse(t, w[1]) : Convert.ChangeType(w[1], t, CultureInfo.InvariantCulture);
			}
			object result = Host.InvokeMethod(m, mb, args);
			if (m.ReturnType != typeof(void))
			{
				Console.WriteLine(w[0] + " => " + result);
			}
			return;
		}
		Console.WriteLine("no method " + w[0]);
	}

	private static void show(string path)
	{
		GameObject go = find(path);
		string s = path + ": active=" + go.activeSelf;
		if (go.GetComponent<UILabel>() != null)
		{
			// Newlines in label text are escaped so the whole report stays on one line.
			s += " label=\"" + go.GetComponent<UILabel>().text.Replace("\n", "\\n") + "\"";
		}
		if (go.GetComponent<UIInput>() != null)
		{
			s += " input=\"" + go.GetComponent<UIInput>().value + "\"";
		}
		if (go.GetComponent<UIProgressBar>() != null)
		{
			s += " value=" + go.GetComponent<UIProgressBar>().value.ToString(CultureInfo.InvariantCulture);
		}
		s += " pos=" + go.transform.localPosition + " rot=" + go.transform.localEulerAngles;
		Console.WriteLine(s);
	}
}
