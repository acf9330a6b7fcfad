// Tests of the fifteen team units (J27-J40): each bought with GM's first unit button in the battle
// of stage 1, opened from the stage map, meeting the enemies that GM's AI makes there (stages 1-5
// make only unit 0, cs_Enemy1 of 80 HP). The animation events, which the missing clips would call,
// are sent by name. The rules of hits taken are tested on a prefab made as cs_GameManager.mkUnit
// makes it.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	public class UnitTests
	{
		static cs_GameManager gm;

		/// <summary>Stage 1 with the unit in slot 0 and the items owned: its button is tapped as the coins
		/// tick in until it takes them (at the cap of 200 a coin machine raises it for the unit of 300),
		/// with the enemy AI idle as in a boss phase; the AI starts once the unit stands at mkPoint.</summary>
		static GameObject Buy(int unit, params string[] items)
		{
			World.Open("Title");
			PlayerPrefs.SetInt("limitedStageNum", 1);
			PlayerPrefs.SetInt("team0Num", unit);
			foreach (string key in items) PlayerPrefs.SetInt(key, 1);
			Engine.LoadScene("StageMap");
			Engine.Step();
			World.Click("StageManager", "stage01");
			gm = GameObject.Find("GM").GetComponent<cs_GameManager>();
			gm.BossTurn = true;
			for (int tries = 0; ; tries++)
			{
				Assert.True(tries < 1000);
				Engine.Run(0.6f);
				int coins = gm.teamCoinAmount;
				World.Click("GM", "team1Button");
				if (gm.teamCoinAmount < coins) break;
				if (coins == 200) World.Click("GM", "makeCoinMachine");
			}
			Until(() => GameObject.Find("team5") != null);
			gm.BossTurn = false;
			return GameObject.Find("team5");
		}

		/// <summary>Runs the battle until the condition holds, at most a minute.</summary>
		static void Until(Func<bool> condition)
		{
			for (int i = 0; i < 3000 && !condition(); i++) Engine.Step();
			Assert.True(condition());
		}

		static bool Fires(GameObject unit) { return unit.GetComponent<Animator>().lastTrigger == "FIRE"; }

		/// <summary>The shot of each volley, until one hits an enemy: a volley may be at a meteorite that
		/// has landed on the line.</summary>
		static void Shoot(GameObject tank)
		{
			Until(() =>
			{
				if (Fires(tank)) tank.SendMessage("sendDMG");
				return Lost().Length > 0;
			});
		}

		/// <summary>What each enemy that GM's AI has made and that was hit has lost so far.</summary>
		static float[] Lost()
		{
			return gm.EnemyArr.Where(n => n != null).Select(GameObject.Find).Select(e => e?.GetComponent<cs_Enemy1>())
				.Where(e => e != null && e.HP < 80f).Select(e => 80f - e.HP).ToArray();
		}

		/// <summary>A world with ground and the unit at x 0, named team5.</summary>
		static GameObject Deploy(string prefab)
		{
			World.Open("Title");
			GameObject ground = Engine.Create("ground");
			ground.layer = 10;
			ground.transform.position = new Vector3(10f, 2.5f, 0f);
			Engine.Box(ground, 60f, 1f, false);
			var unit = (GameObject)Object.Instantiate(Resources.Load("Prefab/" + prefab), new Vector3(0f, 3.6f, 0f), Quaternion.identity);
			unit.name = "team5";
			return unit;
		}

		// J27, J29, J34, J40
		[Theory]
		[InlineData(0, 15f)]
		[InlineData(2, 18f)]
		[InlineData(8, 12f)]
		[InlineData(14, 20f)]
		public void DirectFireUnitStopsAtTheEnemyAndHitsItByName(int unit, float damage)
		{
			GameObject tank = Buy(unit);
			Until(() => Fires(tank));
			Assert.Empty(Lost());
			Shoot(tank);
			Assert.Equal(new[] { damage }, Lost());
		}

		// J27, J34: the shot reaches the enemy the ray hit, not one made earlier under the same name.
		[Theory]
		[InlineData("pf_fork", 15f)]
		[InlineData("pf_GunTank", 12f)]
		public void DirectFireHitsTheEnemyOnItsRayNotAnotherOfTheSameName(string prefab, float damage)
		{
			GameObject tank = Deploy(prefab);
			cs_Enemy1 Enemy(float x)
			{
				var e = (GameObject)Object.Instantiate(Resources.Load("Prefab/pf_Enemy1"), new Vector3(x, 3.1f, 0f), Quaternion.identity);
				e.name = "Enemy5";
				return e.GetComponent<cs_Enemy1>();
			}
			cs_Enemy1 far = Enemy(30f), near = Enemy(2.2f);
			Engine.Step();
			tank.SendMessage("sendDMG");
			Assert.Equal(80f - damage, near.HP);
			Assert.Equal(80f, far.HP);
		}

		// J28, J30, J33, J40
		[Theory]
		[InlineData(1, "fireBullet", 10f)]
		[InlineData(3, "fireBullet", 10f)]
		[InlineData(6, "fireBullet", 20f)]
		[InlineData(7, "fireBullet", 20f)]
		[InlineData(14, "fireEFF", 30f)]
		public void LobbedShellLandsAndItsBlastHitsTheEnemy(int unit, string animationEvent, float damage)
		{
			GameObject tank = Buy(unit);
			Until(() => Fires(tank));
			tank.SendMessage(animationEvent);
			Until(() => Lost().Any());
			Engine.Run(2f);
			// Each blast hits each enemy in its range once.
			Assert.All(Lost(), d => Assert.Equal(0f, d % damage));
		}

		// J32: each shot is fired once a second enemy has come up within its 6 units of flight.
		[Fact]
		public void SniperShotPiercesOnlyWithItsItem()
		{
			float[] Shot(params string[] items)
			{
				GameObject tank = Buy(5, items);
				Until(() => gm.EnemyArr.Count(n => n != null && GameObject.Find(n)?.transform.position.x < tank.transform.position.x + 6f) >= 2);
				tank.SendMessage("fireEFF");
				Engine.Run(1f);
				return Lost();
			}
			Assert.Equal(new[] { 40f }, Shot());
			Assert.Equal(new[] { 52f, 52f * 0.7f }, Shot("item17"));
		}

		// J35
		[Fact]
		public void DragonFlameHitsOnEveryStepWhileOn()
		{
			GameObject tank = Buy(9);
			Until(() => Fires(tank));
			Assert.Empty(Lost());
			tank.SendMessage("setActiveTrue");
			Engine.Run(0.5f);
			tank.SendMessage("setActiveFalse");
			float lost = Lost().Sum();
			Engine.Run(0.5f);
			Assert.Equal(lost, Lost().Sum());
			Assert.True(lost >= 16f && lost % 8f == 0f, "lost " + lost);
		}

		// J36
		[Fact]
		public void BearTankRamsWithItsWeapon()
		{
			Buy(10);
			Until(() => Lost().Any());
			Assert.Equal(new[] { 10f }, Lost());
		}

		// J31
		[Fact]
		public void ShieldTankStopsAtTheEnemyAndNeverFires()
		{
			GameObject tank = Buy(4);
			Until(() => tank.GetComponent<Animator>().lastTrigger == "IDEL");
			Engine.Run(5f);
			Assert.Equal("IDEL", tank.GetComponent<Animator>().lastTrigger);
			Assert.DoesNotContain("FIRE", tank.GetComponent<Animator>().triggers);
			Assert.Empty(Lost());
		}

		// J37: the missile carries the tank's Damage, 50, or 65 with item9.
		[Theory]
		[InlineData("", 30f)]
		[InlineData("item9", 15f)]
		public void ArcherfishFiresOnGroundAndAirEnemies(string item, float goldLeft)
		{
			GameObject tank = Buy(11, item.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			Until(() => Lost().Any());
			Assert.Equal(new[] { 20f }, Lost());

			// The gold enemy that GM makes at airPoint flies into the zone above the tank, which names
			// it to the tank, and the tank fires one homing missile at it.
			World.Click("GM", "makeGreenMonster", 0);
			var gold = GameObject.Find(gm.EnemyArr.Last(n => n != null)).GetComponent<cs_EnemyGold>();
			Until(() => gold.HP < 80f);
			Assert.Equal(goldLeft, gold.HP);
		}

		// J38
		[Fact]
		public void BloomClimbsAndBombsTheEnemyBelow()
		{
			GameObject bloom = Buy(12);
			Until(() => Lost().Any());
			Assert.True(bloom.transform.position.y >= 7.5f);
			Assert.Equal(new[] { 50f }, Lost());
		}

		// J39: the enemy reads the whole damage array the shot carries.
		[Fact]
		public void HeliShotsCarryAFullDamageArray()
		{
			Buy(13);
			Until(() => Lost().Any());
			Assert.Equal(new[] { 50f }, Lost());
			Assert.DoesNotContain(World.Log, line => line.Contains("Exception"));
		}

		[Theory]
		[InlineData(0, "item0", 19f)]
		[InlineData(8, "item4 item5", 18f)]
		[InlineData(14, "item14 item15", 26f)]
		public void ItemKeysRaiseTheDamage(int unit, string keys, float damage)
		{
			GameObject tank = Buy(unit, keys.Split(' '));
			Shoot(tank);
			Assert.Equal(new[] { damage }, Lost());
		}

		[Theory]
		[InlineData("pf_Bottle", "item1", 100f, 130f)]
		[InlineData("pf_BoxBottle", "item3", 200f, 260f)]
		[InlineData("pf_bazooTank", "item18", 250f, 280f)]
		[InlineData("pf_DragonTank", "item7", 500f, 700f)]
		[InlineData("pf_Heli", "item12 item13", 300f, 390f)]
		public void ItemKeysRaiseTheHPAndTheBarScalesAgainstIt(string prefab, string keys, float hp, float upgraded)
		{
			foreach (bool owned in new[] { false, true })
			{
				GameObject unit = Deploy(prefab);
				Engine.Create("turnPointZero");
				Engine.Create("turnPointMax");
				if (owned) foreach (string key in keys.Split(' ')) PlayerPrefs.SetInt(key, 1);
				Engine.Step();
				unit.SendMessage("hited", new[] { hp - 1f, 0f, -5f, 0f });
				Engine.Run(0.2f);
				Assert.True(unit != null);
				float left = owned ? (upgraded - hp + 1f) / upgraded : 1f / hp;
				Assert.Equal(left, GameObject.Find("HPBar").transform.localScale.x, 4);
				unit.SendMessage("hited", new[] { 1f, 0f, -5f, 0f });
				Engine.Run(0.2f);
				Assert.Equal(owned, unit != null);
			}
		}

		// Knock-back pushes away from the attacker: one at or left of the unit moves it +0.2, one on
		// the right -0.2.
		[Theory]
		[InlineData("pf_fork")]
		[InlineData("pf_Bottle")]
		[InlineData("pf_BoxTank")]
		[InlineData("pf_Heli")]
		[InlineData("pf_BoxBottle")]
		[InlineData("pf_Tanker")]
		[InlineData("pf_GunTank")]
		public void KnockBackPushesAwayFromTheAttacker(string prefab)
		{
			GameObject unit = Deploy(prefab);
			Engine.Create("turnPointZero");
			Engine.Create("turnPointMax").transform.position = new Vector3(50f, 0f, 0f);
			Engine.Step();
			float x = unit.transform.position.x;
			unit.SendMessage("hited", new[] { 1f, 1f, x - 3f, 0f });
			Assert.Equal(x + 0.2f, unit.transform.position.x, 4);
			unit.SendMessage("hited", new[] { 1f, 1f, x + 3f, 0f });
			Assert.Equal(x, unit.transform.position.x, 4);
		}

		[Theory]
		[InlineData("pf_fork", 100f)]
		[InlineData("pf_ShieldTank", 600f)]
		[InlineData("pf_SniperTank", 150f)]
		[InlineData("pf_Tanker", 1200f)]
		[InlineData("pf_archerFish", 200f)]
		[InlineData("pf_bloom", 200f)]
		[InlineData("pf_mslr", 200f)]
		public void DeathAtZeroHPShowsTheNumberAndTheEffectAndDestroysTheUnit(string prefab, float hp)
		{
			GameObject unit = Deploy(prefab);
			var texts = new List<string>();
			Engine.OnText = (mesh, text) => texts.Add(text);
			Engine.Step();
			unit.SendMessage("hited", new[] { hp, 0f, -5f, 0f });
			Assert.Contains(((int)hp).ToString(), texts);
			Assert.NotNull(GameObject.Find("desEff(Clone)"));
			Engine.Run(0.2f);
			Assert.True(unit == null);
		}
	}
}
