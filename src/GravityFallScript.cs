/*
 * Replaces the y of global gravity with -GravityPull once at Start, keeping x and z.
 */
using UnityEngine;

public class GravityFallScript : MonoBehaviour 
{

	public float GravityPull;

	void Start () 
	{
		Physics.gravity = new Vector3(Physics.gravity.x, -GravityPull, Physics.gravity.z);
	}

	void Update ()
	{
		
	}


}
