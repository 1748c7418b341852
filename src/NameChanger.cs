/*
 * Renames its object to a fixed name on Start, then disables itself.
 */
using UnityEngine;

public class NameChanger : MonoBehaviour {
	void Start () {
		transform.name = "Main Character(Clone)";
		this.enabled = false;
	}
}
