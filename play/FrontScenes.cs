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
			// The stage map's golden-enemy icons are prefabs: Start instantiates them under a page.
			GameObject goldIcon = Engine.CreateAsset("goldEnemyIcon");
			GameObject goldKingIcon = Engine.CreateAsset("goldKingEnemyIcon");

			Engine.Scenes["Title"] = () =>
			{
				Manager = "MenuManager";
				// The option box stays hidden until the option button opens it.
				Script<cs_MenuManager>(Obj("MenuManager")).optionBox.SetActive(false);
				// Left from development (J55): the high-score list and the empty script, on one object.
				GameObject leftovers = Obj("TestList");
				Engine.Add<cs_TestList>(leftovers);
				Engine.Add<cs_>(leftovers);
			};
			Engine.Scenes["HeroSelect"] = () => { Manager = "HeroManager"; Script<cs_HeroManager>(Obj("HeroManager")); };
			Engine.Scenes["TeamSet"] = () =>
			{
				Manager = "TeamSetManager";
				Script<cs_TeamSetManager>(Obj("TeamSetManager"));
				// The four-slot team panel: no scene the scripts load holds it, so it sits here on its
				// own object (reached with `send TeamManager METHOD`).
				Script<cs_TeamManager>(Obj("TeamManager"));
			};
			Engine.Scenes["StageMap"] = () =>
			{
				Manager = "StageManager";
				Script<cs_StageManager>(Obj("StageManager"), map =>
				{
					map.goldEnemyIcon = goldIcon;
					map.goldKingEnemyIcon = goldKingIcon;
				});
			};
			Engine.Scenes["Shop"] = () =>
			{
				Manager = "ItemManager";
				GameObject items = Obj("ItemManager");
				var shop = Script<cs_ItemManager>(items);
				// Each scroll area carries the 3D box collider that the shop turns off while a box is open.
				foreach (GameObject area in new[] { shop.scrollableArea, shop.heroScrollableArea, shop.itemScrollableArea, shop.upGradeScrollableArea })
					Engine.Add<BoxCollider>(area);
				// The boxes and the gold panel stay hidden until a button opens them.
				foreach (GameObject box in new[] { shop.buyInfoBox, shop.buyHeroInfoBox, shop.buyItemInfoBox, shop.alreadyInfoBox,
					shop.notEnoughInfoBox, shop.stageLevelLowInfoBox, shop.buyUpgradeInfoBox, shop.gold700InfoBox,
					shop.gold1200InfoBox, shop.gold2500InfoBox, shop.MyGoldObject })
					box.SetActive(false);
				Script<CompleteProject.Purchaser>(Obj("Purchaser"), purchaser => purchaser.ItemManager = items);
			};
		}
	}
}
