/*
 * Holds one assignable parent object; Start and Update do nothing.
 */
using UnityEngine;

public class HeroesBulkManagerScr : MonoBehaviour
{

	public GameObject ParentObjt;

	void Start()
	{

	}
	void Update()
	{

	}
}
