/*
 * The salsa that floods the volcano when the escape countdown runs out. It waits Idle until
 * CameraCountDownScr sets it Rising; from then on it rises at RiseSpeed units per second, and a
 * player it touches while rising is killed (health to zero; the health script does the dying).
 */
using UnityEngine;

public class KillerSalsaScr : MonoBehaviour
{
	public enum Staters
	{
		Idle,
		Rising
	}
	public Staters CurrState;

	public float RiseSpeed;

	void Update()
	{
		if (CurrState == Staters.Rising)
		{
			transform.Translate(Vector3.up * RiseSpeed * Time.deltaTime, Space.World);
		}
	}

	void OnTriggerEnter(Collider Detektor)
	{
		KillCheckM(Detektor.gameObject);
	}

	void OnTriggerStay(Collider Detektor)
	{
		KillCheckM(Detektor.gameObject);
	}

	void OnCollisionEnter(Collision Detektor)
	{
		KillCheckM(Detektor.gameObject);
	}

	void KillCheckM(GameObject Touched)
	{
		if (CurrState == Staters.Rising && Touched.tag == "Player")
		{
			PlayerHeatlhScript Lifer = Touched.GetComponent<PlayerHeatlhScript>();
			if (Lifer != null && Lifer.CurrentHealth > 0)
			{
				Lifer.CurrentHealth = 0;
			}
		}
	}
}
