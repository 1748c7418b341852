using UnityEngine;

public class GravityNormalizerScript : MonoBehaviour {

	void OnTriggerEnter(Collider Unols) 
	{
		if (Unols.gameObject.tag == "Player")
		{
			// Gravity is global, so this replaces the value any other zone set, on every axis, for
			// the whole scene.
			Physics.gravity = new Vector3 (0, -0.92f, 0);
		}
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
