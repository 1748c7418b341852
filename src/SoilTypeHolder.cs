/*
 * Marks a scene object with a soil type set in the Inspector.
 */
using UnityEngine;

public class SoilTypeHolder : MonoBehaviour
{
	public Explore_Movement.SoilTypes TypeOfSoil;
}
