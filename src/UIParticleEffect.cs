/*
 * Clones a particle prefab under the given parent, resets its local scale to one, and attaches a
 * UIMotionParticle that carries it from the start position to the target position at the given
 * speed.
 */
using UnityEngine;

public class UIParticleEffect
{
	public static void CreateParticleSystem (ParticleSystem particlePrefab, Transform parentToAdd,
	                                         Vector3 startingPosition, Vector3 targetPosition, float speed)
	{
		GameObject particleGO = Object.Instantiate (particlePrefab.gameObject) as GameObject;
		particleGO.transform.parent = parentToAdd;
		particleGO.transform.localScale = Vector3.one;
		UIMotionParticle ps = particleGO.AddComponent<UIMotionParticle> ();
		ps.Init (startingPosition, targetPosition, speed);
	}
}
