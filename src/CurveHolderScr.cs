/*
 * Holds one inspector-editable AnimationCurve on a GameObject; no behaviour.
 */
using UnityEngine;

public class CurveHolderScr : MonoBehaviour {
	public AnimationCurve Curver;
}
