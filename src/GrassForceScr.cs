/*
 * Makes a physics body shove away from the player on trigger contact. It gives an impulse scaled
 * by the player's squared speed on entry, and a fixed impulse every physics step while the player
 * stays inside. When Normalizer is set, Start records the rest pose and FixedUpdate pushes the
 * body back toward it.
 */
using UnityEngine;

public class GrassForceScr : MonoBehaviour {
	public float ForceDampener;

	public bool Normalizer;

	Vector3 ReturnVector, ReturnRotter;
	public float ReturnForce, ConstantForcer;
	bool PlayerOn;

	PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
	// Add a force upon trigger enter

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerOn = true;
			// The push is along the direction from the player to this body. For example, a player
			// speed of 4 gives sqrMagnitude 16, and with ForceDampener 0.5 that is an impulse of
			// 8. The player object needs a Rigidbody.
			GetComponent<Rigidbody>().AddForce((transform.position - Detektor.gameObject.transform.position).normalized * (Detektor.gameObject.GetComponent<Rigidbody>().velocity.sqrMagnitude * ForceDampener), ForceMode.Impulse);
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// This repeats every physics step the player stays inside, with size ConstantForcer *
			// ForceDampener.
			GetComponent<Rigidbody>().AddForce((transform.position - Detektor.gameObject.transform.position).normalized * (ConstantForcer * ForceDampener), ForceMode.Impulse);
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerOn = false;
		}
	}



	void Start()
	{
		if (Normalizer)
		{
			// The rest pose is captured only when Normalizer is already set at Start.
			ReturnVector = transform.position;
			ReturnRotter = transform.rotation.eulerAngles;
		}
	}
	void FixedUpdate()
	{
		if (Normalizer)
		{
			// Only the x coordinate decides whether a position pull is applied, so an equal x
			// gives no pull even if y or z differ.
			if (transform.position.x<ReturnVector.x)
			{
				GetComponent<Rigidbody>().AddForce ((ReturnVector-transform.position).normalized*ReturnForce, ForceMode.Force);
			}
			else if (transform.position.x>ReturnVector.x)
			{
				// Only the x comparison picks this branch; the direction points from the blade back
				// to its rest position.
				GetComponent<Rigidbody>().AddForce ((ReturnVector-transform.position).normalized*ReturnForce, ForceMode.Force);
			}

			// eulerAngles.z is reported in the range 0 to under 360, so z of exactly 0 gets no
			// torque.
			if (transform.rotation.eulerAngles.z>0)
			{
				if (transform.rotation.eulerAngles.z<180)
				{
					// For z between 0 and 180 the torque follows the rest rotation minus the
					// current one.
					GetComponent<Rigidbody>().AddTorque ((ReturnRotter-transform.rotation.eulerAngles).normalized*ReturnForce, ForceMode.Force);
				}

				else if (transform.rotation.eulerAngles.z<360 && transform.rotation.eulerAngles.z>=180)
				{
					GetComponent<Rigidbody>().AddTorque ((ReturnRotter+transform.rotation.eulerAngles).normalized*ReturnForce, ForceMode.Force);
				}
			}

			if (transform.position.y>ReturnVector.y)
			{
				// This pull only acts downward, and only while the body is above its rest height.
				GetComponent<Rigidbody>().AddForce(Vector3.down*ReturnForce, ForceMode.Force);
			}
		}
	}

}
