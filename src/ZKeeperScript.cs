/*
 * Pins the object's z to its starting value every frame while leaving x and y free to change.
 */
using UnityEngine;
public class ZKeeperScript : MonoBehaviour {
	float ZZZZ;

	void Start () {
		ZZZZ=transform.position.z;
	}
	void Update(){
		transform.position=new Vector3(transform.position.x,transform.position.y,ZZZZ);
	}
}
