/*
 * Disables the assigned CameraCountDownScr on start, so its per-frame updates stop; Counter must
 * be set.
 */
using UnityEngine;

public class CountdownStopperScr : MonoBehaviour {
	public CameraCountDownScr Counter;

	void Start () {
		Counter.enabled = false;
	}
}
