// The fifteen team units' prefabs ("Prefab/pf_fork".."Prefab/pf_mslr"), with their shells and ranges.
// Units face right (+x) and meet enemies coming from the right, so each unit's ray points run from
// just ahead of its body to the reach of its weapon. A unit is made at mkPoint (y 3.6 in the
// battles, the ground's top at 3) and the enemies walk with their middle at y 3.1: the rays run
// 0.3 below the unit's origin, and its 1 x 1.2 body box reaches down to 2.9, inside the enemies'
// own rays.
// Shells and ranges sit on layer 0: they strike by their own layer tests, and enemy shells, which
// strike layers 11, 13, 15 and 21, pass them by. The gravity scales of the lobbed shells are set so
// that each force the units pick by distance lands near that distance.
using System;
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class TeamPrefabs
	{
		const float RayY = -0.3f;

		public static void Register()
		{
			var bottle = Shell<cs_BottleBullet>("pf_bottleBullet", 0.75f);
			Range<cs_BottleBullet, cs_BottleBulletRange>(bottle, 1.5f);
			var bazoo = Shell<cs_bazoo_bullet>("pf_bazooBullet", 0.5f);
			// The bazooka's blast deals its tank's Damage of 20 (cs_BazooTank, cs_doubleBazooTank).
			Range<cs_bazoo_bullet, cs_MSRL_Bullet_Range>(bazoo, 2f).Damage = 20f;
			var rocket = Shell<ca_MSRL_Bullet>("pf_mslrBullet", 0.25f);
			Range<ca_MSRL_Bullet, cs_MSRL_Bullet_Range>(rocket, 2f);
			var bomb = Shell<cs_BloomBoom>("pf_bloomBoom", 1f);
			Range<cs_BloomBoom, cs_BloomBoomRange>(bomb, 2f);
			var sniper = Shell<cs_SniperBullet>("pf_sniperBullet", -1f);
			var missile = Shell<cs_AntiAir_Bullet>("pf_antiAirBullet", -1f);
			var heliShot = Shell<cs_HeliBullet>("pf_heliBullet", -1f);

			Unit<cs_forkTank>("pf_fork", 2.5f);
			Unit<cs_bottle>("pf_Bottle", 5f, u => { Set(u, "bullet", bottle); Point(u, "FirePoint", 0.6f, 0.3f); });
			Unit<cs_boxTank>("pf_BoxTank", 2f);
			Unit<cs_boxBottle>("pf_BoxBottle", 5f, u => Set(u, "bullet", bottle));
			Unit<cs_ShieldTank>("pf_ShieldTank", 1.5f);
			Unit<cs_SniperTank>("pf_SniperTank", 5.5f, u => { Set(u, "bullet", sniper); Point(u, "firePoint", 0.8f, -0.2f); });
			Unit<cs_BazooTank>("pf_bazooTank", 6.5f, u => { Set(u, "bullet", bazoo); Point(u, "firePoint", 0.8f, 0.3f); });
			Unit<cs_doubleBazooTank>("pf_doublebazooTank", 6.5f, u =>
			{
				Set(u, "bullet", bazoo);
				Point(u, "firePoint1", 0.8f, 0.3f);
				Point(u, "firePoint2", 0.6f, 0.5f);
			});
			Unit<cs_GunTank>("pf_GunTank", 3f);
			Unit<cs_DragonTank>("pf_DragonTank", 2.5f, u =>
			{
				// The flame: a trigger ahead of the nozzle, switched on by the animation events.
				GameObject check = Obj("Check", u.transform, 1.8f, RayY);
				Engine.Box(check, 2f, 1f, true);
				Engine.Add<cs_DragonHitCheck>(check);
				check.SetActive(false);
				Set(u, "Check", check);
			});
			Unit<cs_Tanker>("pf_Tanker", 1.5f, u =>
			{
				// The ram: it reaches past the ray's end, so a stopped tank touches what stopped it.
				GameObject wapon = Obj("wapon", u.transform, 1.1f, RayY, 15);
				Engine.Box(wapon, 1.2f, 0.8f, true);
				Script<cs_TankerWapon>(wapon);
				Set(u, "wapon", wapon);
			});
			Unit<cs_AntiAirTank>("pf_archerFish", 0f, u =>
			{
				Point(u, "StartRay", 0.5f, 0.5f);
				Point(u, "airRayStart", 0.5f, 0.8f);
				Point(u, "airRayEnd", 5f, 6f);
				Point(u, "groundRayStart", 0.6f, RayY);
				Point(u, "groundRayEnd", 3f, RayY);
				Point(u, "groundFirePoint", 0.8f, 0.2f);
				Set(u, "bullet", missile);
				// The air zone above and ahead of the tank: it names what enters it to the tank.
				GameObject range = Obj("BulletRange", u.transform, 3f, 4.5f);
				Engine.Box(range, 6f, 3f, true);
				Engine.Add<cs_AntiAir_BulletRange>(range).AntiAirTank = u.gameObject;
			});
			Unit<cs_Bloom>("pf_bloom", 0f, u =>
			{
				// It flies: the ray looks down and ahead at the ground units below.
				Point(u, "StartRay", 0f, -0.5f);
				Point(u, "EndRay", 1f, -6f);
				Set(u, "bullet", bomb);
			});
			Unit<cs_Heli>("pf_Heli", 0f, u =>
			{
				Point(u, "StartRay", 0.5f, -0.3f);
				Point(u, "airRay", 4f, -5f);
				Set(u, "Bullet", heliShot);
			});
			Unit<cs_MSLR>("pf_mslr", 0f, u =>
			{
				// The rockets rise from StartRay, up to 0.3 below it: the ray runs high enough that
				// none starts on the ground.
				Point(u, "StartRay", 0.6f, -0.1f);
				Point(u, "EndRay", 8f, -0.1f);
				Set(u, "bullet", rocket);
			});
		}

		/// <summary>A unit prefab: the class, its ray points, a 1 x 1 body box, layer Team.</summary>
		static void Unit<T>(string name, float reach, Action<MonoBehaviour> parts = null) where T : MonoBehaviour
		{
			GameObject go = Engine.CreateAsset(name);
			go.layer = 15;
			Engine.Box(go, 1f, 1.2f, false, 0f, -0.1f);
			Script<T>(go, unit =>
			{
				if (reach > 0f)
				{
					Point(unit, "StartRay", 0.6f, RayY);
					Point(unit, "EndRay", reach, RayY);
				}
				parts?.Invoke(unit);
			});
			Engine.Assets["Prefab/" + name] = go;
		}

		/// <summary>A shell prefab: a small trigger, and a body when it is lobbed.</summary>
		static GameObject Shell<T>(string name, float gravity) where T : MonoBehaviour
		{
			GameObject go = Engine.CreateAsset(name);
			Engine.Box(go, 0.3f, 0.3f, true);
			if (gravity >= 0f) Engine.Body(go, gravity);
			Engine.Add<AudioSource>(go);
			Engine.Add<T>(go);
			return go;
		}

		/// <summary>A shell's blast zone, its "Range" child, off until the shell lands; then the
		/// shell's other parts.</summary>
		static T Range<S, T>(GameObject shell, float size) where S : MonoBehaviour where T : MonoBehaviour
		{
			GameObject go = Obj("Range", shell.transform);
			Engine.Box(go, size, size, true);
			T range = Engine.Add<T>(go);
			go.SetActive(false);
			S script = shell.GetComponent<S>();
			Set(script, "Range", go);
			Fill(script);
			return range;
		}

		static void Point(Component unit, string field, float x, float y)
		{
			Set(unit, field, Obj(field, unit.transform, x, y));
		}

		static void Set(Component script, string field, GameObject go)
		{
			var f = script.GetType().GetField(field);
			f.SetValue(script, f.FieldType == typeof(Transform) ? (object)go.transform : go);
		}
	}
}
