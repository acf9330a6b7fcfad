// Stand-in for the Unity editor/player host: what the start (play/) and the tests call to drive
// the engine stand-in. Not a Unity API; the game's scripts never name it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static partial class Engine
	{
		/// <summary>Each line the engine logs (Debug.Log and the engine's own error lines).</summary>
		public static Action<string> OnLog;
		/// <summary>Each preference written: key and value.</summary>
		public static Action<string, object> OnPrefWritten;
		/// <summary>Each text set on a tk2dTextMesh.</summary>
		public static Action<tk2dTextMesh, string> OnText;
		/// <summary>Each scene switch, with the scene's name.</summary>
		public static Action<string> OnSceneLoaded;

		public static void Log(string line) { if (OnLog != null) OnLog(line); }
	}
}
