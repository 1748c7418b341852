/*
 * Declares a component with no members, so adding it has no effect.
 */
using UnityEngine;

public class SetParticlerGradientsOnEnable : MonoBehaviour {

}
