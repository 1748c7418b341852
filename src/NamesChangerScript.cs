/*
 * Renames its object on Start to the Name set in the inspector.
 */
using UnityEngine;

public class NamesChangerScript : MonoBehaviour{
	public string Name;
	
	void Start(){
		gameObject.transform.name = Name;
	}

	void Update () {
	}
}
