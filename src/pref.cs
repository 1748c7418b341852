/*
 * Empty behaviour whose Start and Update do nothing when attached.
 */
using UnityEngine;

public class pref : MonoBehaviour {
	

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
