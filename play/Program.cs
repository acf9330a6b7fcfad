// The start: plays the engine's part. It opens the scene "Title", then reads typed commands from
// standard input, one a line, and prints what the game does as it happens (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		public static void Main()
		{
			Engine.OnSceneLoaded = name => Console.WriteLine("scene: " + name);
			Engine.OnLog = line => Console.WriteLine("log: " + line);
			Engine.OnPrefWritten = (key, value) => Console.WriteLine("pref: " + key + " = " + value);
			// A text set again to what it already shows changes nothing on screen, so it is not repeated.
			var shown = new Dictionary<tk2dTextMesh, string>();
			Engine.OnText = (mesh, text) =>
			{
				if (shown.TryGetValue(mesh, out string was) && was == text) return;
				shown[mesh] = text;
				Console.WriteLine("text: " + mesh.name + " = " + text);
			};
			Engine.Reset();
			Game.Register();
			Engine.PrefsPath = Environment.GetEnvironmentVariable("TANKS_PREFS")
				?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
			Engine.LoadScene("Title");
			Engine.Step();
			string line;
			while ((line = Console.ReadLine()) != null) Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}

		static void Command(string[] words)
		{
			if (words.Length == 0) return;
			switch (words[0])
			{
				case "click" when words.Length >= 2:
					Send(Game.Manager, words[1], words.Length > 2 ? words[2] : null);
					break;
				case "send" when words.Length >= 3:
					Send(words[1], words[2], words.Length > 3 ? words[3] : null);
					break;
				case "wait" when words.Length == 2:
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "prefs":
					foreach (var pair in Engine.Prefs) Console.WriteLine(pair.Key + " = " + pair.Value);
					break;
				default:
					Console.WriteLine("commands: click METHOD [VALUE] | send OBJECT METHOD [VALUE] | wait SECONDS | prefs");
					break;
			}
		}

		// The gold grants that only a paid purchase sends (CompleteProject.Purchaser.ProcessPurchase);
		// no button sends them, and the store answers every purchase unpaid.
		static readonly string[] PaidGrants = { "buyGold700", "buyGold1200", "buyGold2500" };

		// A tap or message, then one frame, so that what it starts (a scene switch) happens; a new
		// scene gets its first frame too, so that its scripts have started before the next tap.
		static void Send(string target, string method, string value)
		{
			if (Array.IndexOf(PaidGrants, method) >= 0)
			{
				Console.WriteLine(method + " is sent only by a paid purchase, and the store answers unpaid");
				return;
			}
			GameObject go = target == null ? null : GameObject.Find(target);
			if (go == null) Console.WriteLine("no object named " + target);
			else if (value == null) go.SendMessage(method);
			else go.SendMessage(method, Game.Value(value));
			string scene = Engine.CurrentScene;
			Engine.Step();
			if (Engine.CurrentScene != scene) Engine.Step();
		}
	}
}
