/*
 * Records the starting rotation on Start; its Update does nothing, so the rotation is left as it
 * is.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LighRotatingScript : MonoBehaviour
{
	Quaternion InititialRot;
	public float Diff;
	public float Speed;
	void Start ()
	{
		InititialRot = transform.rotation;
		
	}
	bool left;
	bool right;
	void Update ()
	{
		
	}
}
