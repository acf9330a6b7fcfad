using UnityEngine;
using System.Collections;

/// <summary>
/// Unity 3.5 Shuriken Thread (Seed) related bug can cause extremely high particle count when using OnEnable.
/// This script work as a workaround to prevent this issue until Unity fix it.
/// Attach this script to the top-level EffectSettings gameObject.
/// ATTENTION, this script will delay all particles in the EffectSettings by 1 frame.
/// </summary>

public class CFX_ShurikenThreadFix : MonoBehaviour {
	
	ParticleSystem[] systems;

	void OnEnable()
	{
		// Collected again on each enable, so systems added since then are included.
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
		{
			ps.Stop(true);
			ps.Clear(true);
		}
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		// Waits one frame after stop and clear, so every particle here starts one frame late.
		yield return null;
		foreach(ParticleSystem ps in systems)
		{
			ps.Play(true);
		}
	}
}
