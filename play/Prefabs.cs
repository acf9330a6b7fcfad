// The prefabs that cs_GameManager loads from Resources ("Prefab/..."): each an object outside the
// scenes carrying the class that its name names, with the components, layer and tag it uses.
// The team units are in TeamPrefabs.cs, the enemies in EnemyPrefabs.cs, the heroes and pickups
// in BattleScenes.cs; the effects that the scripts instantiate are here.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Play
{
	public static class Prefabs
	{
		/// <summary>The effect prefab that every unassigned field of its name gets (Game.Fill), in
		/// place of a blank: each carries the class that removes it.</summary>
		public static readonly Dictionary<string, GameObject> Effects = new Dictionary<string, GameObject>();

		public static void Register()
		{
			TeamPrefabs.Register();
			EnemyPrefabs.Register();
		}

		public static void RegisterEffects()
		{
			Effects.Clear();
			// The floating numbers: damage, critical marks and pickup amounts rise and go.
			foreach (string number in new[] { "Number", "CriticalText", "Num" })
				Effect(number, typeof(tk2dTextMesh), typeof(cs_DMGNumber));
			// Hit sparks: the units' and the heroes' own (EFF_, as hitEFF1 is named).
			Effect("hitEff", typeof(cs_AutoDestroy));
			Effect("hitEFF1", typeof(EFF_Destroy10));
			// Deaths and blasts: a unit's explosion, a structure's fall, a team shell's burst where its
			// blast range opens, an enemy shell's burst on the ground; the sounding ones play theirs.
			Effect("desEff", typeof(AudioSource), typeof(cs_Explor));
			Effect("EFF_Destroy", typeof(EFF_Destroy20));
			Effect("DesEFF", typeof(AudioSource), typeof(cs_BoomRangerBase));
			Effect("Eff", typeof(AudioSource), typeof(cs_EFF_groundBoom));
			// Muzzle flashes and smoke: brief.
			foreach (string fire in new[] { "EFF_fire", "Eff_fire", "FireEff", "FireSmgEff", "fireEff1", "groundFireEff" })
				Effect(fire, typeof(EFF_autoDestroy05));
			// The units' fire effects are particle effects (cs_Enemy2Big sorts its fireEff as one), laid
			// out as their effect kit lays them: the top restarts its particles a frame late and goes
			// with its last child; the turning child goes when its particles end.
			GameObject particles = Effect("fireEff", typeof(CFX_AutodestructWhenNoChildren), typeof(CFX_ShurikenThreadFix), typeof(CFX_InspectorHelp));
			GameObject flash = Game.Obj("flash", particles.transform);
			Engine.Add<ParticleSystem>(flash);
			Engine.Add<CFX_AutoDestructShuriken>(flash);
			Engine.Add<CFX_AutoRotate>(flash).rotation = new Vector3(0f, 0f, 180f);
		}

		static GameObject Effect(string name, params Type[] classes)
		{
			GameObject go = Engine.CreateAsset(name);
			foreach (Type type in classes) Game.Fill(Engine.Add(go, type));
			return Effects[name] = go;
		}
	}
}
