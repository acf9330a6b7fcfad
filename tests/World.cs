// Test helper: a fresh world opened through the start's own scene builder, with the log kept.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Tests
{
	public static class World
	{
		public static readonly List<string> Log = new List<string>();

		public static void Open(string scene)
		{
			Log.Clear();
			Engine.OnLog = Log.Add;
			StandIn.Store.Reset();
			Play.Game.Start(scene);
			Engine.Step();
		}

		/// <summary>A tap: the message to the object, then one frame.</summary>
		public static void Click(string target, string method, object value = null)
		{
			GameObject go = GameObject.Find(target);
			if (value == null) go.SendMessage(method); else go.SendMessage(method, value);
			string scene = Engine.CurrentScene;
			Engine.Step();
			if (Engine.CurrentScene != scene) Engine.Step();
		}
	}
}
