/*
 * Sets the attached light's intensity to TargetIntent every time the object is enabled.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LightIntentEnableSet : MonoBehaviour
{
	public float TargetIntent;

	void OnEnable ()
	{
		GetComponent<Light>().intensity = TargetIntent;
	}
}
