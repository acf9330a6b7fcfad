// The enemy units' prefabs ("Prefab/pf_Enemy1".."Prefab/pf_goldEnemy"), with their shells, and the
// enemy base of each band of stages and the enemies that the battle scenes place.
// Enemies face left (team units come from the left): each StartRay sits at the unit's front and
// each EndRay as far ahead (to the left) as its weapon reaches, so the line cast finds a team unit
// (layer Team 15 or TeamShield 21) that its shells can hit. Units and bases are on layer Enemy (20)
// with a solid box; shells are on EnemyBullet (16) with a trigger box (a solid one for
// cs_EnemyBullet1_ground, which reacts to collisions) and a Rigidbody2D, as their scripts push them.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class EnemyPrefabs
	{
		const int EnemyLayer = 20, EnemyBullet = 16;

		/// <summary>The coin burst that every enemy leaves at death (cs_EFF_meteoriteBig, J15).</summary>
		static GameObject meteor;

		public static void Register()
		{
			meteor = Meteor();

			// J41: walker gunners, each with its one reusable child bullet.
			Enemy<cs_Enemy1>("pf_Enemy1", 3f, e => e.Bullet = ChildBullet(e.gameObject, e.StartRay));
			Enemy<cs_Enemy1_Attack>("pf_Enemy1_Attack", 3f, e =>
			{
				e.Bullet = ChildBullet(e.gameObject, e.StartRay);
				e.fireEff = Particles(e.gameObject, "fireEff");
			});
			// J42: arm lobbers; their pre-placed ground shells are reactivated with gravity. They stop
			// close (2 units), since their arc at their force lands about 1.5 units ahead.
			Enemy<cs_Enemy2Big>("pf_Enemy2", 2f, e =>
			{
				e.FirePoint = Point(e.gameObject, "FirePoint", -0.5f, 0.5f);
				e.bullet = GroundShell(e.gameObject, e.FirePoint);
				e.fireEff = Particles(e.gameObject, "fireEff");
				e.fireEFf2 = Particles(e.gameObject, "fireEFf2");
			}, 1.5f, 1.5f);
			Enemy<cs_Enemy2Defence>("pf_Enemy2_Defence", 2f, e =>
			{
				e.FirePoint = Point(e.gameObject, "FirePoint", -0.5f, 0.5f);
				e.bullet = GroundShell(e.gameObject, e.FirePoint);
			}, 1.5f, 1.5f);
			Enemy<cs_Enemy2Attack>("pf_Enemy2_Attack", 2f, e =>
			{
				e.FirePoint1 = Point(e.gameObject, "FirePoint1", -0.5f, 0.5f);
				e.FirePoint2 = Point(e.gameObject, "FirePoint2", -0.5f, 0.3f);
				e.bullet1 = GroundShell(e.gameObject, e.FirePoint1);
				e.bullet2 = GroundShell(e.gameObject, e.FirePoint2);
			}, 1.5f, 1.5f);
			// J43: the stick brawler's melee box, switched on by its swing.
			Enemy<cs_Enemy_Stick>("pf_Enemy_Stick", 1.5f, e =>
			{
				e.attack_Range = Zone<cs_EnemyBoomRange>(e.gameObject, "attack_Range", -1f, 1.5f).gameObject;
				e.attack_Range.SetActive(false);
			});
			// J45: tankers. Unit 5 lobs three shells; unit 6 charges into what it meets (it needs a
			// body for its recoil, and a drag that slows the recoil so that it rams again); unit 7
			// swings a blade whose hit box carries cs_EnemyTanker2Check. Unit 5's shells fall at a
			// gravity of 0.3, so that thrown with the vector and forces it picks for what its cast
			// found (about 5.7 ahead) they land on it.
			Enemy<cs_EnemyTanker>("pf_EnemyTanker", 5f, e =>
			{
				e.firePoint = Point(e.gameObject, "firePoint", -0.8f, 0.5f);
				e.bullet = Shell<cs_EnemyBullet2>("EnemyTanker_bullet", 0.3f).gameObject;
			}, 1.5f, 1f);
			Enemy<cs_EnemyTanker2_nor>("pf_EnemyTanker2", 2f, e =>
			{
				e.gameObject.tag = "enemyTanker2";
				Engine.Body(e.gameObject, 0f).drag = 2f;
			}, 1.5f, 1f);
			Enemy<cs_Enemytanker2Attack>("pf_EnemyTanker2Attack", 1.5f, e =>
			{
				e.blade = Obj("blade", e.transform);
				e.blade.SetActive(false);
				e.check = Zone<cs_EnemyTanker2Check>(e.gameObject, "check", -1.2f, 1.2f).gameObject;
				e.check.SetActive(false);
			}, 1.5f, 1f);
			// J46: UFOs fly (no gravity). UFO1 looks ahead at its own height for air units and down
			// for ground units; UFO2 looks down ahead of it and sends two homing shots. Neither sends
			// setDamage to its homing shells, so their damage is the prefab's (values chosen here).
			Enemy<cs_UFO1>("pf_EnemyUFO1", 0f, e =>
			{
				e.gameObject.tag = "UFO";
				e.StartRay = Point(e.gameObject, "StartRay", -0.8f, 0f);
				e.airRay = Point(e.gameObject, "airRay", -4f, 0f);
				e.startRayGround = Point(e.gameObject, "startRayGround", 0f, -0.6f);
				e.groundRay = Point(e.gameObject, "groundRay", -1.5f, -6f);
				// Its ground flame: a tall range below it, down to the units on the ground.
				e.groundFireEFF = Zone<cs_EnemyBoomRange>(e.gameObject, "groundFireEFF", -0.5f, 1.5f, -2.5f, 4.5f).gameObject;
				var shot = Shell<cs_UFO1Bullet>("UFO1_bullet", 0f);
				shot.Damage = 20f;
				e.Bullet = shot.gameObject;
			}, 1.5f, 1f).Target = null;
			Enemy<cs_UFO2>("pf_UFO2", 0f, e =>
			{
				e.gameObject.tag = "UFO";
				e.StartRay = Point(e.gameObject, "StartRay", 0f, -0.6f);
				e.EndRay = Point(e.gameObject, "EndRay", -2f, -6f);
				e.firePoint1 = Point(e.gameObject, "firePoint1", -0.5f, -0.3f);
				var shot = Shell<cs_EnemyUFO2Bullet>("UFO2_bullet", 0f);
				shot.Damage = 15f;
				e.Bullet = shot.transform;
			}, 1.5f, 1f);
			// J47: the mother-ship helper's flame range, moved onto its target.
			Enemy<cs_EnemyMotherHelp>("pf_motherShipHelper", 2.5f, e =>
			{
				e.FirePoint = Point(e.gameObject, "FirePoint", -0.8f, 0.2f);
				e.range = Zone<cs_EnemyBoomRange>(e.gameObject, "range", -1.5f, 1.5f).gameObject;
				e.range.SetActive(false);
			}, 1.5f, 1f);
			// J26: the golden enemy shoots a fixed-damage shell while a team unit is on its line; its
			// burst, given its gold range, drops gold pieces (J16).
			Enemy<cs_EnemyGold>("pf_goldEnemy", 3f, e =>
			{
				e.Bullet = Shell<cs_EnemyStationBullet>("goldEnemy_bullet", 0f).gameObject;
				e.Eff_meteorite = Meteor<cs_goldInGame>("goldInGame");
			});
		}

		/// <summary>Places the enemy base (and boss) of the battle scene that is being built, and the
		/// enemies that the scene holds.</summary>
		public static void PlaceBase(string scene)
		{
			if (scene.Length != 8 || !scene.StartsWith("Scene #") || scene[7] < '1' || scene[7] > '8') return;
			PlaceEnemies(scene);
			GameObject go = Unit("EnemyStation", 2f, 3f, true);
			go.transform.position = new Vector3(BaseX, BaseY, 0f);
			switch (scene)
			{
				case "Scene #1":
					Parts<cs_EnemyStation_1>(go, 0f, s => { });
					break;
				case "Scene #2":
					Parts<cs_EnemyStation_2>(go, 7f, s =>
					{
						s.FirePoint = Point(go, "FirePoint", -1f, 1f);
						s.Bullet = Shell<cs_EnemyBullet2>("station_bullet").transform;
					});
					break;
				// No class keys on stages 27-35: jobs.md J49 infers cs_EnemyStation_3 (whose HP is
				// 2000 whatever the stage) or cs_EnemyStage1Boss there. cs_EnemyStation_3 is used,
				// since cs_EnemyStage1Boss has no HP table and would fall with 100 HP.
				case "Scene #3":
				case "Scene #4":
					Parts<cs_EnemyStation_3>(go, 7f, s =>
					{
						s.FirePoint1 = Point(go, "FirePoint1", -1f, 1f);
						s.FirePoint2 = Point(go, "FirePoint2", -1f, 0.5f);
						s.Bullet = Shell<cs_EnemyBullet2>("station_bullet").gameObject;
					});
					break;
				case "Scene #5":
					Parts<cs_EnemyStation_4>(go, 7f, s =>
					{
						s.FirePoint1 = Point(go, "FirePoint1", -1f, 1f);
						s.FirePoint2 = Point(go, "FirePoint2", -1f, 0.5f);
						s.FirePoint3 = Point(go, "FirePoint3", -1f, 1.5f);
						s.Bullet = Shell<cs_EnemyBullet_station>("station_bullet").transform;
					});
					break;
				case "Scene #6":
					Parts<cs_EnemyStage2Boss>(go, 7f, s =>
					{
						s.Fire1Point = Point(go, "Fire1Point", -1f, 1.5f);
						s.Fire2Point = Point(go, "Fire2Point", -1f, 1f);
						s.Fire3Point = Point(go, "Fire3Point", -1f, 0.5f);
						s.Bullet = Shell<cs_EnemyBullet2>("station_bullet").transform;
					});
					break;
				case "Scene #7":
					Parts<cs_EnemyStation_6>(go, 7f, s => s.Bullet = Shell<cs_EnemyBullet2>("station_bullet").transform);
					break;
				case "Scene #8":
					// The boss that the base's death wakes on stage 71: a scene object of its own,
					// inactive until then.
					GameObject boss = Unit("BOSS", 2f, 3f, true);
					boss.transform.position = new Vector3(BaseX, BaseY, 0f);
					Parts<cs_EnemyStation_8>(boss, 7f, s =>
					{
						s.FirePoint1 = Point(boss, "FirePoint1", -1f, 1f);
						s.Bullet = Shell<cs_enemyBulletTypeB_sprite>("boss_bullet").transform;
						// Its Range, which only its FIRE clip would move: with no clips it stays on,
						// ahead of the boss.
						s.Range = Zone<cs_EnemyBoss8_Range>(boss, "Range", -2f, 2f, 0f, 3f).gameObject;
					});
					boss.SetActive(false);
					Parts<cs_EnemyStation_7>(go, 7f, s =>
					{
						s.FirePoint1 = Point(go, "FirePoint1", -1f, 1.5f);
						s.FirePoint2 = Point(go, "FirePoint2", -1f, 1f);
						s.FirePoint3 = Point(go, "FirePoint3", -1f, 0.5f);
						s.Bullet = Shell<cs_EnemyBullet2>("station_bullet").transform;
						s.BOSS = boss;
					});
					break;
			}
		}

		/// <summary>The enemies that a battle scene itself holds (J44, J48), each in one band, ahead of the
		/// enemy tower (x 24.5), where the band's team units and hero meet them. Walkers and shooters
		/// stand on the ground; the air tower looks at the flyers' height (6.7-7.5).</summary>
		static void PlaceEnemies(string scene)
		{
			switch (scene)
			{
				case "Scene #2":
					// The self-bomber, whose body is drawn as enemy type 1 (enemy1_1/enemy1_2), among
					// this band's walkers: on a team unit ahead it switches on its blast range.
					Placed<cs_EnemySelfBoom>("EnemySelfBoom", 0f, e =>
					{
						e.startRay = Point(e.gameObject, "startRay", -0.5f, 0f);
						e.endRay = Point(e.gameObject, "endRay", -1.5f, 0f);
						e.range = Zone<cs_boomRange>(e.gameObject, "range", -1f, 2f).gameObject;
						e.range.SetActive(false);
					});
					break;
				case "Scene #3":
					// The fire plant: its one reusable bullet hides 3.5 units from its fire point.
					Placed<cs_Enemy_firePlantae>("Enemy_firePlantae", 3.5f, e =>
					{
						e.firePoint = Point(e.gameObject, "firePoint", -0.5f, 0.2f);
						e.Bullet = ChildBullet(e.gameObject, e.firePoint);
						e.GM = GameObject.Find("GM");
					});
					break;
				case "Scene #4":
					// The big tank: its big shell flies (light gravity) for 1.7 s, about 9 units ahead,
					// and splits into five inner shells that burst on the ground into 50-damage ranges;
					// each inner shell's body bursts it on the ground too.
					Placed<cs_EnemyBigTank>("EnemyBigTank", 9f, e =>
					{
						e.firePoint = Point(e.gameObject, "firePoint", -0.8f, 0.5f);
						var inner = Shell<cs_EnemyBigBullet_innerBullet>("EnemyBigBullet_innerBullet", 1f, b =>
						{
							b.Range = Zone<cs_EnemyBigBullet_innerRange>(b.gameObject, "Range", 0f, 2f, 0f, 2f).gameObject;
							b.Range.SetActive(false);
							GameObject body = Obj("body", b.transform);
							Engine.Box(body, 0.3f, 0.3f, true);
							Script<cs_EnemyBigBullet_innerBulletBody>(body, d => d.Range = b.Range);
						});
						e.bullet = Shell<cs_EnemyBigBullet>("EnemyBigBullet", 0.3f, b => b.innerBullet = inner.transform).transform;
					}, 1.5f, 1f);
					break;
				case "Scene #5":
					// The enemy anti-air: it lobs its shell along (-1, 1), landing about 5 units ahead;
					// the shell carries its damage in its range child (no setDamage is sent to it).
					Placed<cs_EnemyAntiAir>("EnemyAntiAir", 5f, e =>
					{
						e.bullet = Shell<cs_EnemyInnerBullet>("EnemyAntiAir_bullet", 1f, b =>
						{
							b.range = Zone<cs_EnemyBoomRange>(b.gameObject, "range", 0f, 0.5f).gameObject;
							Engine.Add<cs_AutoDestroy5>(b.gameObject);
						}).transform;
					}, 1.5f, 1f);
					break;
				case "Scene #6":
					// The air tower, in the first band whose AI makes air units (UFOs from stage 51); no
					// box, as it has no hited: homing 50-damage shots at a flyer on its air ray, at the
					// flyers' height ahead of it.
					GameObject tower = Obj("EnemyAirTower", null, 22f, 4.5f);
					Script<cs_EnemyAirTower>(tower, t =>
					{
						t.airRayStart = Point(tower, "airRayStart", -0.5f, 2.5f);
						t.airRayEnd = Point(tower, "airRayEnd", -7f, 2.5f);
						t.firePoint = Point(tower, "firePoint", -0.5f, 2f);
						t.bullet = Shell<cs_EnemyUFO2Bullet>("EnemyAirTower_bullet", 0f).gameObject;
					});
					break;
				case "Scene #7":
					// The spawner makes air units (mkAirUnit): UFO1s, in a band whose AI makes UFOs too, at
					// the flyers' height (the spawner has no box). Its spawns are named Enemy1..Enemy6
					// (GM's are Enemy5, Enemy10, ...).
					Script<cs_EnemyStation1>(Obj("EnemyStation1", null, 22f, 7f), s => s.Enemy1 = ((GameObject)Engine.Assets["Prefab/pf_EnemyUFO1"]).transform);
					break;
			}
		}

		// A scene-placed enemy on the ground ahead of the enemy tower.
		static T Placed<T>(string name, float reach, Action<T> parts, float w = 1f, float h = 1f) where T : MonoBehaviour
		{
			GameObject go = Unit(name, w, h, true);
			go.transform.position = new Vector3(22f, BaseY, 0f);
			return Parts(go, reach, parts);
		}

		/// <summary>Where the enemy base stands: the right end of the field, on the ground, clear of the
		/// enemy coin tower (x 31.75-33.25), so that a blow at the base does not land on both.</summary>
		public const float BaseX = 30f, BaseY = 3.5f;

		// An enemy body on layer Enemy with a solid box, an AudioSource and an Animator; a prefab
		// asset, or a scene object when placed by a scene.
		static GameObject Unit(string name, float w = 1f, float h = 1f, bool inScene = false)
		{
			GameObject go = inScene ? Obj(name) : Engine.CreateAsset(name);
			go.layer = EnemyLayer;
			Engine.Box(go, w, h, false);
			Engine.Add<AudioSource>(go);
			Engine.Add<Animator>(go);
			return go;
		}

		static Transform Point(GameObject owner, string name, float x, float y)
		{
			GameObject p = Obj(name, owner.transform);
			p.transform.localPosition = new Vector3(x, y, 0f);
			return p.transform;
		}

		/// <summary>An enemy prefab, "Prefab/name": its body, and its class with its parts.</summary>
		static T Enemy<T>(string name, float reach, Action<T> parts, float w = 1f, float h = 1f) where T : MonoBehaviour
		{
			GameObject go = Unit(name, w, h);
			T e = Parts(go, reach, parts);
			Engine.Assets["Prefab/" + name] = go;
			return e;
		}

		// The class with its line cast, from the unit's front to `reach` units ahead of it at its
		// middle height (none when 0), the death burst under whichever name the class gives it, and
		// its own parts; blank placeholders for the rest.
		static T Parts<T>(GameObject go, float reach, Action<T> parts) where T : MonoBehaviour
		{
			return Script<T>(go, e =>
			{
				if (reach > 0f)
				{
					Set(e, "StartRay", Point(go, "StartRay", -0.5f, 0f));
					Set(e, "EndRay", Point(go, "EndRay", -reach, 0f));
				}
				foreach (string burst in new[] { "Eff_meteorite", "Eff_Destroy", "desEff" }) Set(e, burst, meteor.transform);
				parts(e);
			});
		}

		static void Set(Component script, string field, Transform value)
		{
			FieldInfo f = script.GetType().GetField(field);
			if (f != null) f.SetValue(script, f.FieldType == typeof(Transform) ? (object)value : value.gameObject);
		}

		// A shell prefab: an asset on EnemyBullet with a trigger box and a body, carrying its class.
		static T Shell<T>(string name, float gravity = 1f, Action<T> parts = null) where T : MonoBehaviour
		{
			GameObject go = Engine.CreateAsset(name);
			go.layer = EnemyBullet;
			Engine.Box(go, 0.3f, 0.3f, true);
			Engine.Body(go, gravity);
			T script = Script<T>(go, parts);
			if (script is cs_enemyBulletTypeB_sprite b)
			{
				var zone = Shell<cs_enemyDamageZone>(name + "_damageZone", 0f);
				zone.GetComponent<Rigidbody2D>().isKinematic = true;
				b.Eff_damageZone = zone.gameObject;
			}
			if (script is cs_UFO1Bullet u1) u1.Target = null;
			if (script is cs_EnemyUFO2Bullet u2) u2.Target = null;
			return script;
		}

		// The walker's one bullet: an inactive child, returned to the StartRay after each shot.
		static GameObject ChildBullet(GameObject owner, Transform start)
		{
			GameObject go = Obj("Bullet", owner.transform);
			go.transform.localPosition = start.localPosition;
			go.layer = EnemyBullet;
			Engine.Box(go, 0.3f, 0.3f, true);
			Engine.Body(go, 0f);
			var b = Engine.Add<cs_EnemyBullet1>(go);
			b.startRayPosition = start;
			go.SetActive(false);
			return go;
		}

		// The lobbers' shell: an inactive child with a solid box, returned to the fire point.
		static GameObject GroundShell(GameObject owner, Transform firePoint)
		{
			GameObject go = Obj("bullet", owner.transform);
			go.transform.localPosition = firePoint.localPosition;
			go.layer = EnemyBullet;
			Engine.Box(go, 0.3f, 0.3f, false);
			Engine.Body(go, 1f);
			var b = Engine.Add<cs_EnemyBullet1_ground>(go);
			b.startRayPosition = firePoint;
			Fill(b);
			go.SetActive(false);
			return go;
		}

		// A damage box in front of the unit (a trigger child on the Default layer, so that team shells
		// and casts for "Enemy" pass it), carrying its class.
		static T Zone<T>(GameObject owner, string name, float x, float w, float y = 0f, float h = 1f) where T : MonoBehaviour
		{
			GameObject go = Obj(name, owner.transform);
			go.transform.localPosition = new Vector3(x, y, 0f);
			Engine.Box(go, w, h, true);
			return Script<T>(go);
		}

		static GameObject Particles(GameObject owner, string name)
		{
			GameObject go = Obj(name, owner.transform);
			Engine.Add<ParticleSystemRenderer>(go);
			return go;
		}

		// The death burst and its coin pieces, which team units pick up (cs_meteorite → GM), or the
		// gold enemy's with its gold pieces (cs_goldInGame → GM).
		public static GameObject Meteor() { return Meteor<cs_meteorite>("meteorite"); }

		static GameObject Meteor<T>(string name) where T : MonoBehaviour
		{
			GameObject piece = Engine.CreateAsset(name);
			piece.layer = 30;
			Engine.Box(piece, 0.3f, 0.3f, false);
			Engine.Body(piece, 1f);
			Script<T>(piece);
			GameObject go = Engine.CreateAsset("Eff_meteorite");
			Script<cs_EFF_meteoriteBig>(go).meteorite = piece;
			return go;
		}
	}
}
