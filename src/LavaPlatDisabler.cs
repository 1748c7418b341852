/*
 * On start, turns a lava platform into a plain falling body. Its platform scripts are switched off
 * and its tag is cleared, so searches for "Platform" skip it. Its box collider is reshaped from
 * CollOffset and CollSizer and its z is set to TargetZ. Gravity then acts on it, with z position
 * and x/z rotation frozen.
 */
using UnityEngine;

public class LavaPlatDisabler : MonoBehaviour
{
	private void Start()
	{
		base.GetComponent<MovingPlatformScript>().enabled = false;
		base.GetComponent<PlatformScript>().enabled = false;
		base.GetComponent<BoxCollider>().enabled = true;
		base.transform.tag = "Untagged";
		base.GetComponent<BoxCollider>().center = new Vector3(this.CollOffset.x, this.CollOffset.y, this.CollOffset.z);
		base.GetComponent<BoxCollider>().size = new Vector3(this.CollSizer.x, this.CollSizer.y, this.CollSizer.z);
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, this.TargetZ);
		base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		base.GetComponent<Rigidbody>().useGravity = true;
	}

	public Vector3 CollOffset;

	public Vector3 CollSizer;

	public float TargetZ;
}
