// Tests of the fifteen team units (J27-J40): each deployed from its Resources prefab as
// cs_GameManager.mkUnit does, meeting an enemy collider that records the hited arrays it gets.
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
		// As in the battles: the ground's top at 3, units made at y 3.6, enemies walking at 3.1.
		const float Y = 3.1f;

		/// <summary>A world with ground, the named foes' boxes and the unit at x 0, named team5.</summary>
		static GameObject Deploy(string prefab, params (string name, float x, float y)[] foes)
		{
			World.Open("Title");
			GameObject ground = Engine.Create("ground");
			ground.layer = 10;
			ground.transform.position = new Vector3(10f, 2.5f, 0f);
			Engine.Box(ground, 60f, 1f, false);
			foreach (var f in foes) Foe(f.name, f.x, f.y);
			var unit = (GameObject)Object.Instantiate(Resources.Load("Prefab/" + prefab), new Vector3(0f, 3.6f, 0f), Quaternion.identity);
			unit.name = "team5";
			return unit;
		}

		static HitRecorder Foe(string name, float x, float y = Y)
		{
			GameObject go = Engine.Create(name);
			go.layer = 20;
			go.transform.position = new Vector3(x, y, 0f);
			Engine.Box(go, 1f, 1f, false);
			return Engine.Add<HitRecorder>(go);
		}

		static HitRecorder Get(string name) { return GameObject.Find(name).GetComponent<HitRecorder>(); }

		static List<float[]> Hits(string name = "Enemy5") { return Get(name).Hits; }

		[Theory]
		[InlineData("pf_fork", "sendDMG", 15f, 0.1f)]
		[InlineData("pf_BoxTank", "sendDMG", 18f, 0.1f)]
		[InlineData("pf_GunTank", "sendDMG", 12f, 0.1f)]
		[InlineData("pf_mslr", "sendDMG", 20f, 0f)]
		public void DirectFireUnitStopsAtTheEnemyAndHitsItByName(string prefab, string animationEvent, float damage, float knock)
		{
			GameObject unit = Deploy(prefab, ("Enemy5", 4f, Y));
			Engine.Run(5f);
			float x = unit.transform.position.x;
			Engine.Run(1f);
			Assert.Equal(x, unit.transform.position.x);
			Assert.Equal("FIRE", unit.GetComponent<Animator>().lastTrigger);
			unit.SendMessage(animationEvent);
			float[] hit = Assert.Single(Hits());
			Assert.Equal(new[] { damage, knock, x, 0f }, hit);
		}

		[Theory]
		[InlineData("pf_Bottle", "fireBullet", 10f, 1)]
		[InlineData("pf_BoxBottle", "fireBullet", 10f, 3)]
		[InlineData("pf_bazooTank", "fireBullet", 20f, 1)]
		[InlineData("pf_doublebazooTank", "fireBullet", 20f, 2)]
		[InlineData("pf_mslr", "fireEFF", 30f, 1)]
		public void LobbedShellLandsAndItsBlastHitsTheEnemy(string prefab, string animationEvent, float damage, int shells)
		{
			GameObject unit = Deploy(prefab, ("Enemy5", 5f, Y));
			Engine.Run(3f);
			unit.SendMessage(animationEvent);
			Engine.Run(4f);
			// Each shell's blast hits at most once; the spread may carry some past the enemy.
			Assert.InRange(Hits().Count, 1, shells);
			Assert.All(Hits(), h => Assert.Equal(damage, h[0]));
		}

		[Fact]
		public void SniperShotPiercesOnlyWithItsItem()
		{
			GameObject unit = Deploy("pf_SniperTank", ("Enemy5", 4f, Y), ("Enemy10", 5.5f, Y));
			Engine.Run(1f);
			unit.SendMessage("fireEFF");
			Engine.Run(1f);
			Assert.Equal(40f, Hits().Single()[0]);
			Assert.Empty(Hits("Enemy10"));

			unit = Deploy("pf_SniperTank", ("Enemy5", 4f, Y), ("Enemy10", 5.5f, Y));
			PlayerPrefs.SetInt("item17", 1);
			Engine.Run(1f);
			unit.SendMessage("fireEFF");
			Engine.Run(1f);
			Assert.Equal(52f, Hits().Single()[0]);
			Assert.Equal(52f * 0.7f, Hits("Enemy10").Single()[0], 3);
		}

		[Fact]
		public void DragonFlameHitsOnEveryStepWhileOn()
		{
			GameObject unit = Deploy("pf_DragonTank", ("Enemy5", 4f, Y));
			Engine.Run(5f);
			Assert.Empty(Hits());
			unit.SendMessage("setActiveTrue");
			Engine.Run(0.5f);
			unit.SendMessage("setActiveFalse");
			int n = Hits().Count;
			Engine.Run(0.5f);
			Assert.InRange(n, 20, 25);
			Assert.Equal(n, Hits().Count);
			Assert.All(Hits(), h => Assert.Equal(8f, h[0]));
		}

		[Fact]
		public void BearTankRamsWithItsWeapon()
		{
			GameObject unit = Deploy("pf_Tanker", ("Enemy5", 3f, Y));
			Engine.Run(8f);
			Assert.NotEmpty(Hits());
			Assert.All(Hits(), h => Assert.Equal(10f, h[0]));
		}

		[Fact]
		public void ShieldTankStopsAtTheEnemyAndNeverFires()
		{
			GameObject unit = Deploy("pf_ShieldTank", ("Enemy5", 3f, Y));
			Engine.Run(6f);
			float x = unit.transform.position.x;
			Engine.Run(3f);
			Assert.Equal(x, unit.transform.position.x);
			Assert.Equal("IDEL", unit.GetComponent<Animator>().lastTrigger);
			Assert.Empty(Hits());
		}

		[Fact]
		public void ArcherfishFiresOnGroundAndAirEnemies()
		{
			GameObject unit = Deploy("pf_archerFish", ("Enemy5", 3f, Y));
			Engine.Run(4f);
			Assert.All(Hits(), h => Assert.Equal(20f, h[0]));
			Assert.InRange(Hits().Count, 1, 2);

			// An air enemy entering the zone above, off the air ray, is named to the tank by the
			// zone, and the tank fires one homing missile at it.
			HitRecorder bird = Foe("Enemy10", 1.5f, Y + 5.5f);
			Engine.Run(3f);
			Assert.Equal(50f, Assert.Single(bird.Hits)[0]);
			// The air hit sent by the animation event arrives as a damage array.
			unit.SendMessage("setTarget", "Enemy10");
			unit.SendMessage("sendDMG");
			Assert.Equal(new[] { 50f, 0f, unit.transform.position.x, 0f }, bird.Hits.Last());
		}

		[Fact]
		public void BloomClimbsAndBombsTheEnemyBelow()
		{
			GameObject unit = Deploy("pf_bloom", ("Enemy5", 6f, Y));
			Engine.Run(20f);
			Assert.True(unit.transform.position.y >= 7.5f);
			Assert.NotEmpty(Hits());
			Assert.Equal(50f, Hits()[0][0]);
		}

		[Fact]
		public void HeliShotsCarryAFullDamageArray()
		{
			GameObject unit = Deploy("pf_Heli", ("Enemy5", 6f, Y));
			Engine.Create("turnPointZero").transform.position = new Vector3(-5f, 7f, 0f);
			Engine.Create("turnPointMax").transform.position = new Vector3(20f, 7f, 0f);
			Engine.Run(6f);
			float[] hit = Hits().First();
			Assert.Equal(4, hit.Length);
			Assert.Equal(new[] { 50f, 0.5f, 0f }, new[] { hit[0], hit[1], hit[3] });
		}

		[Theory]
		[InlineData("pf_fork", "sendDMG", "item0", 19f)]
		[InlineData("pf_GunTank", "sendDMG", "item4 item5", 18f)]
		[InlineData("pf_mslr", "sendDMG", "item14 item15", 26f)]
		[InlineData("pf_GunTank", "sendDMG", "item4", 12f)]
		public void ItemKeysRaiseTheDamage(string prefab, string animationEvent, string keys, float damage)
		{
			GameObject unit = Deploy(prefab, ("Enemy5", 2f, Y));
			foreach (string key in keys.Split(' ')) PlayerPrefs.SetInt(key, 1);
			Engine.Run(2f);
			unit.SendMessage(animationEvent);
			Assert.Equal(damage, Hits().Single()[0]);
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

		// Knock-back as each class writes it: an attacker at or left of the unit moves it -0.2 in
		// cs_forkTank, cs_boxTank, cs_SniperTank, cs_Heli, and +0.2 in cs_boxBottle, cs_GunTank,
		// cs_DragonTank, cs_Tanker, cs_BazooTank; an attacker on the right the other way.
		[Theory]
		[InlineData("pf_fork", -0.2f)]
		[InlineData("pf_BoxTank", -0.2f)]
		[InlineData("pf_Heli", -0.2f)]
		[InlineData("pf_BoxBottle", 0.2f)]
		[InlineData("pf_Tanker", 0.2f)]
		[InlineData("pf_GunTank", 0.2f)]
		public void KnockBackDirectionAsWritten(string prefab, float fromLeft)
		{
			GameObject unit = Deploy(prefab);
			Engine.Create("turnPointZero");
			Engine.Create("turnPointMax").transform.position = new Vector3(50f, 0f, 0f);
			Engine.Step();
			float x = unit.transform.position.x;
			unit.SendMessage("hited", new[] { 1f, 1f, x - 3f, 0f });
			Assert.Equal(x + fromLeft, unit.transform.position.x, 4);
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
