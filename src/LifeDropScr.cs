/*
 * Makes a pickup bob vertically on randomised cycles and gives its RestoreAmount to the player on
 * contact. Each cycle picks a length between DropMinTime and DropMaxTime and a height between
 * MinDropVal and MaxDropVal. The y offset is then the height times FloatCurve at the elapsed
 * fraction of the cycle. The pickup returns to the object pool only when LifePickupM reports it
 * was accepted, so a refused pickup stays in place.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class LifeDropScr : MonoBehaviour
{
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public int RestoreAmount;
	//0 is NextDrop, 1 is LastDrop, 2 is CurrTime, 3 is DropMinTime, 4 is DropMaxTime
	//5 is DropVal, 6 is MinDropVal, 7 is MaxDropVal
	Vector3 StartPos;
	public AnimationCurve FloatCurve;
	void OnTriggerEnter (Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Detektor.gameObject.GetComponent<Explore_Movement>().LifePickupM(RestoreAmount))
			{
				ObjectPool.Recycle<Transform>(this.transform);
			}
		}
	}
	void OnEnable ()
	{
		// Z is forced to a fixed depth before StartPos is captured, so every bob is measured from
		// that depth.
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.0923f);
		StartPos = transform.position;
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		Values[5].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
	}

	void Update ()
	{
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
			Values[5].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		}

		else
		{
			// Example: for a cycle from 10 s to 12 s at time 11 s, InverseLerp gives 0.5. With
			// DropVal 0.3 and the curve returning 1 at 0.5, y sits 0.3 above StartPos.
			transform.position = new Vector3(StartPos.x, StartPos.y + ((Values[5].ParamValue) * FloatCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue))), StartPos.z);
		}
	}
}
