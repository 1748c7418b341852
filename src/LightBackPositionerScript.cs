/*
 * Each frame casts a ray from this object along world +Z and places LightObject at this object's x
 * and y, Diff units in front of the hit object's origin rather than the hit point. With Disables
 * set, the script turns itself off after the first hit. Without a hit, it keeps trying every
 * frame.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LightBackPositionerScript : MonoBehaviour
{
	public GameObject LightObject;
	float RenewTimeHolder;
	float RenewTimeValue;
	public float Diff;
	public bool Disables;
	void Update ()
	{
		ObjectPositionerMethod(LightObject, Diff);
	}

	void ObjectPositionerMethod(GameObject ObjectToMove, float Diff)
	{
		RaycastHit Hitt;
		if(Physics.Raycast(transform.position, Vector3.forward, out Hitt))
		{
			Vector3 BlockPos = Hitt.transform.position;
			ObjectToMove.transform.position = new Vector3(transform.position.x, transform.position.y, BlockPos.z - Diff);

			if(Disables)
			{
				this.enabled = false;
			}
		}
	}
}
