/*
 * Pushes rigidbodies hit by this object's particles straight away from the emitter. The push is an
 * impulse sized by the system's start speed, applied at the point on the body's collider bounds
 * nearest the emitter.
 */
using UnityEngine;

public class LavaTestCollisionScript : MonoBehaviour
{
	private void OnParticleCollision(GameObject Other)
	{
		Rigidbody Body = Other.GetComponent<Rigidbody>();
		if (Body)
		{
			Vector3 PushDir = Other.transform.position - base.transform.position;
			PushDir = PushDir.normalized;
			Body.AddForceAtPosition(PushDir * base.GetComponent<ParticleSystem>().startSpeed, Other.GetComponent<Collider>().ClosestPointOnBounds(base.transform.position), ForceMode.Impulse);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
