// Scene builders for the battles: "Scene #1".."Scene #8" (the tutorial scenes, in TutorialScenes.cs,
// lay the same ground with Lay), and the prefabs of the heroes and pickups that cs_GameManager loads
// ("Prefab/Hero_Tracktor", "Prefab/Hero_SportsCar", "Prefab/pf_coinMachine1/2/3/5", "Prefab/pf_goldBox").
// The field runs left to right: home station and team spawn near x 1-3, the hero at 5.2, the enemy
// tower, slots and coin tower from x 24 on, the band's enemy base (EnemyPrefabs.PlaceBase) beyond;
// the ground's top is at y 3.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class BattleScenes
	{
		public static void Register()
		{
			TutorialScenes.Register();
			for (int n = 1; n <= 8; n++)
			{
				string scene = "Scene #" + n;
				Engine.Scenes[scene] = () => { Lay(); EnemyPrefabs.PlaceBase(scene); };
			}
			Engine.Assets["Prefab/Hero_Tracktor"] = Tractor();
			Engine.Assets["Prefab/Hero_SportsCar"] = SportsCar();
			Engine.Assets["Prefab/pf_coinMachine1"] = CoinMachine("pf_coinMachine1");
			Engine.Assets["Prefab/pf_coinMachine2"] = CoinMachine("pf_coinMachine2");
			Engine.Assets["Prefab/pf_coinMachine3"] = CoinMachine("pf_coinMachine3");
			Engine.Assets["Prefab/pf_coinMachine5"] = CoinMachine("pf_coinMachine5");
			Engine.Assets["Prefab/pf_goldBox"] = GoldBox();
		}

		/// <summary>Lays out what every battle scene holds: "GM", its HUD, anchors and structures.</summary>
		public static void Lay()
		{
			Manager = "GM";
			Engine.Box(Obj("ground", null, 16f, 1.5f, 10), 44f, 3f, false);

			// Anchors and the enemy structures that GM finds by name (all active at load).
			Obj("airPoint", null, 22f, 7f);
			Obj("groundPoint", null, 24f, 3.1f);
			Obj("turnPointZero", null, 0f, 6f);
			Obj("turnPointMax", null, 34f, 6f);
			GameObject tower = Obj("enemy_tower", null, 24.5f, 4.5f, 14);
			Engine.Box(tower, 1.5f, 3f, false);
			Script<cs_EnemyTower>(tower, t =>
			{
				t.startRay = Obj("startRay", tower.transform, 24f, 5.5f).transform;
				t.endRay = Obj("endRay", tower.transform, 17f, 3.3f).transform;
				t.firePoint = Obj("firePoint", tower.transform, 24f, 6f).transform;
				t.bullet = Shell<cs_EnemyBullet2>("towerShell", 16).transform;
			});
			GameObject coinTower = Obj("enemy_coinMachine", null, 32.5f, 4.5f, 14);
			Engine.Box(coinTower, 1.5f, 3f, false);
			// Its two upper heads are hidden until its level-ups show them, as a level-1 tower stands.
			Script<cs_EnemyCoinTower>(coinTower, t => { t.head2 = Hidden("head2", coinTower); t.head3 = Hidden("head3", coinTower); });
			Obj("MKSlot1", null, 26f, 4f, 14);
			Obj("MKSlot2", null, 27.5f, 4f, 14);
			Obj("MKSlot3", null, 29f, 4f, 14);
			Obj("MKSlotAir", null, 28f, 7.5f, 14);

			// What the hero finds by name.
			Obj("interfaceHP", null, -3f, 9f);
			Obj("interfaceMP", null, -3f, 8.5f);
			Engine.Add<tk2dTextMesh>(Obj("HPText", null, -2f, 9f));
			Engine.Add<tk2dTextMesh>(Obj("MPText", null, -2f, 8.5f));

			Script<cs_playerCameraFollow>(Obj("Main Camera", null, 5f, 5f), c =>
			{
				c.minXAndY = new Vector2(5f, 5f);
				c.maxXAndY = new Vector2(30f, 5f);
			});
			Script<cs_makeResourcePoint>(Obj("makeResourcePoint", null, 15f, 11f), m => m.meteorite = Meteorite().transform);
			GameObject box = Obj("recoverlyBox", null, 1.5f, 4f);
			Engine.Box(box, 3f, 2f, true);
			Script<cs_RecoverlyBox>(box);

			// The home station with its cannon (inactive until the third station level), and under the
			// cannon its range, which gives it its target.
			GameObject canon = Obj("teamCanon", null, 1.5f, 6.5f, 11);
			Engine.Box(canon, 1f, 1f, false);
			Engine.Body(canon, 0f);
			Script<cs_Station_Canon>(canon, c =>
			{
				c.startRay = Obj("startRay", canon.transform, 2f, 6.5f).transform;
				c.groundRay = Obj("groundRay", canon.transform, 9f, 3.2f).transform;
				c.firePoint = Obj("firePoint", canon.transform, 2f, 7f).transform;
				c.bullet = CanonShell().transform;
			});
			canon.SetActive(false);
			GameObject station = Obj("teamStation", null, 1f, 4.5f, 13);
			Engine.Box(station, 2f, 3f, false);
			Engine.Body(station, 0f, true);
			GameObject gm = Obj("GM");
			Script<cs_TeamStation>(station, s => { s.GM = gm; s.Canon = canon; });
			Script<cs_TeamStationRange>(Obj("stationRange", canon.transform, 1f, 6f), r =>
			{
				r.Canon = canon;
				r.startRay = Obj("startRay", r.transform, 2f, 6.5f).transform;
				r.endRay = Obj("endRay", r.transform, 9f, 3.2f).transform;
			});

			Script<cs_GameManager>(gm, g =>
			{
				g.mkPoint = Obj("mkPoint", null, 2.5f, 3.6f).transform;
				g.canonPoint = Obj("canonPoint", null, 1.5f, 6.5f).transform;
				g.teamCanon = canon;
				g.teamStation = station;
				g.enemy_coinMachine = coinTower;
				g.enemy_tower = tower;
				g.clearBox = Hidden("clearBox", gm);
				Script<cs_StageClear>(g.clearBox);
				g.clearBox.transform.position = new Vector3(16f, 12f, 0f);
				g.pauseBox = Hidden("pauseBox", gm);
				g.wrongBox = Hidden("wrongBox", gm);
				g.button5 = Hidden("button5", gm);
				g.button6 = Hidden("button6", gm);
				g.interfack_HPicon = Hidden("interfack_HPicon", gm);
				g.interfack_MPicon = Hidden("interfack_MPicon", gm);
				g.EFF_structure = Asset<cs_EFF_enemyStructure>("EFF_structure");
				g.setCanonEFF = Asset<cs_EFF_canonSet>("setCanonEFF");
				g.HPEFF = Asset<cs_HPRecoverly_Sound>("HPEFF");
			});
		}

		static GameObject Hidden(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent.transform);
			go.SetActive(false);
			return go;
		}

		// An effect prefab that GM instantiates: outside the scene, carrying its script.
		static GameObject Asset<T>(string name) where T : MonoBehaviour
		{
			GameObject go = Engine.CreateAsset(name);
			Script<T>(go);
			return go;
		}

		// A shell that falls under a body, with its damage class; it clears itself after 5 s.
		static GameObject Shell<T>(string name, int layer) where T : MonoBehaviour
		{
			GameObject go = Engine.CreateAsset(name);
			go.layer = layer;
			Engine.Box(go, 0.3f, 0.3f, true);
			Engine.Body(go, 1f);
			Script<T>(go);
			Engine.Add<cs_AutoDestroy5>(go);
			return go;
		}

		// The home cannon's shell: it bursts on enemies or the ground into a blast range.
		static GameObject CanonShell()
		{
			GameObject go = Shell<cs_bazoo_bullet>("canonShell", 11);
			GameObject range = Obj("Range", go.transform, 0f, 0f, 11);
			Engine.Box(range, 2f, 2f, true);
			Script<cs_MSRL_Bullet_Range>(range);
			range.SetActive(false);
			go.GetComponent<cs_bazoo_bullet>().Range = range;
			return go;
		}

		// The falling big meteor (hit like an enemy) that breaks into coin pieces.
		static GameObject Meteorite()
		{
			GameObject burst = EnemyPrefabs.Meteor();
			var pieces = burst.GetComponent<cs_EFF_meteoriteBig>();
			pieces.minNum = 2;
			pieces.maxNum = 5;
			GameObject big = Engine.CreateAsset("meteorite_Big");
			big.layer = 20;
			Engine.Box(big, 1f, 1f, false);
			Engine.Body(big, 0.3f);
			Script<cs_meteorite_Big>(big, m => { m.HP = 100f; m.desEff = burst; });
			Engine.Add<cs_AutoDestroy5>(big);
			return big;
		}

		static GameObject Tractor()
		{
			GameObject hero = Engine.CreateAsset("Hero_Tracktor");
			hero.layer = 15;
			hero.tag = "Player";
			// From the ground's top (y 3) to above the walking units, as the hero stands on it, so
			// that the enemies' line casts at their own height meet it.
			Engine.Box(hero, 1.4f, 1.6f, false, 0f, -0.1f);
			GameObject hit = Obj("hitCheck", hero.transform, 1f, 0f, 15);
			Engine.Box(hit, 1f, 1f, true);
			Script<cs_Tracktor_Weapon>(hit);
			hit.SetActive(false);
			Script<cs_Hero_Tracktor>(hero, t =>
			{
				t.hitCheck = hit;
				t.body = Part("body", hero);
				t.arm = Part("arm", hero);
				t.head = Part("head", hero);
				t.tireL = Part("tireL", hero);
				t.tireR = Part("tireR", hero);
			});
			return hero;
		}

		static GameObject Part(string name, GameObject hero)
		{
			GameObject go = Obj(name, hero.transform);
			Engine.Add<SpriteRenderer>(go);
			return go;
		}

		static GameObject SportsCar()
		{
			GameObject hero = Engine.CreateAsset("Hero_SportsCar");
			hero.layer = 15;
			hero.tag = "Player";
			Engine.Box(hero, 1.4f, 1.2f, false);
			GameObject bullet = Engine.CreateAsset("SniperBullet");
			Engine.Box(bullet, 0.3f, 0.2f, true);
			Script<cs_SniperBullet>(bullet);
			Script<cs_Hero_SportsCar>(hero, c =>
			{
				c._bullet = bullet;
				c.fire1POS = Obj("fire1POS", hero.transform, 1f, 0.2f).transform;
				c.fire2POS = Obj("fire2POS", hero.transform, 1f, -0.1f).transform;
			});
			return hero;
		}

		static GameObject CoinMachine(string name)
		{
			GameObject go = Engine.CreateAsset(name);
			go.layer = 15;
			// Its box reaches 1 below its middle, so that dropped from y 15 it stands on the ground
			// (y 3) before it turns kinematic 1.5 s later, and the enemies' line casts meet it there.
			Engine.Box(go, 1f, 1.6f, false, 0f, -0.2f);
			Engine.Body(go, 0f);
			Script<cs_coinMachine>(go);
			return go;
		}

		static GameObject GoldBox()
		{
			GameObject go = Engine.CreateAsset("pf_goldBox");
			Engine.Box(go, 1f, 1f, false);
			Engine.Body(go, 1f);
			Script<cs_goldBox>(go);
			return go;
		}
	}
}
