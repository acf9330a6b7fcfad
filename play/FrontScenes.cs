// Scene builders for the screens before a battle: Title, HeroSelect, TeamSet, StageMap, Shop.
// Each lays out the objects that the scene's scripts find, with blank placeholders for its art.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class FrontScenes
	{
		public static void Register()
		{
			Engine.Scenes["Title"] = () => { Manager = "MenuManager"; Script<cs_MenuManager>(Obj("MenuManager")); };
		}
	}
}
