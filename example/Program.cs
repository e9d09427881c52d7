// The host program: starts the game as Unity would, then reads commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string data = "save";
		string server = "http://127.0.0.1:8090/";
		int channel = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
			{
				data = args[i + 1];
			}
			else if (args[i] == "--server")
			{
				server = args[i + 1];
			}
			else if (args[i] == "--channel")
			{
				channel = int.Parse(args[i + 1]);
			}
		}
		Scenes.Start(data, server, channel);
		// A first run unpacks for half a second before App_Main loads.
		for (int i = 0; i < 30 && Host.scene != "App_Main"; i++)
		{
			Host.Frame(Shell.FrameTime);
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Shell.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
