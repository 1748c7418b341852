/*
 * Both methods are empty, so the component does nothing at runtime.
 */
using UnityEngine;
public class XCorrecterOnSpriteFlip : MonoBehaviour {
	
	void Start () {

	}
	
	void Update () {

	}
}
