/*
 * Moves the object every frame by MoveVect × Speed per second in its own local space, and each
 * time it is enabled it resets Speed to the value it had on Awake.
 */
using UnityEngine;

public class ConstantMoverScr : MonoBehaviour 
{
	public Vector3 MoveVect;
	public float Speed;
	float SpeedHolder;

	void Awake()
	{
		SpeedHolder = Speed;
	}

	void OnEnable()
	{
		Speed = SpeedHolder;
	}

	void Update()
	{
		transform.Translate(MoveVect * Speed * Time.deltaTime);
	}
}
