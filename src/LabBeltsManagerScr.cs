/*
 * Keeps exactly one top/bottom belt pair active at a time and switches to the next pair every
 * ChangeEveryScs seconds, wrapping back to the first. Direction is held in two places: Modder's
 * sign and the linked FactoryBeltMoverScr's MoveSpeed sign. Both are flipped once by the Switcher
 * flag or set directly by MakeGoRight and MakeGoLeft.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LabBeltsManagerScr : MonoBehaviour
{
	public int Modder;
	public float ChangeEveryScs;
	private float MaxTimer;
	private int Act;
	public GameObject[] TopBelts;
	public GameObject[] BottomBelts;


	public FactoryBeltMoverScr Mover;

	public bool Switcher;

	// Use this for initialization
	void Start ()
	{
		// The first switch comes ChangeEveryScs seconds after Start; until then the belts keep
		// their scene state.
		MaxTimer = Time.time + ChangeEveryScs;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Switcher is a one-shot toggle: it flips both signs and clears itself, so the next frame
		// does not flip them back.
		if(Switcher)
		{
			Modder = -Modder;
			Mover.MoveSpeed = -Mover.MoveSpeed;
			Switcher = false;
		}

		if(Time.time > MaxTimer)
		{
			// This steps forward whatever Modder's sign is; with three pairs Act goes 0, 1, 2, 0.
			if(Act < TopBelts.Length - 1)
			{
				Act ++;
			}
			else
			{
				Act = 0;
			}
			DisableBut(Act);
			MaxTimer = Time.time + ChangeEveryScs;
		}

	}

	IEnumerator ChangerWaiter()
	{
		yield return new WaitForSeconds (ChangeEveryScs);

		if(Modder > 0)
		{
			if(Act < TopBelts.Length - 1)
			{
				Act += Modder;
			}
			else
			{
				Act = 0;
			}
		}
		else
		{
			if(Act > 0)
			{
				Act += Modder;
			}
			else
			{
				Act = TopBelts.Length - 1;
			}
		}

		DisableBut(Act);

		StartCoroutine(ChangerWaiter());

	}
	
	void DisableBut(int LeaveOn)
	{
		// BottomBelts is indexed by the TopBelts count, so it needs at least as many entries.
		for(int a = 0; a < TopBelts.Length; a ++)
		{
			TopBelts[a].SetActive(false);
			BottomBelts[a].SetActive(false);
			if(a == LeaveOn)
			{
				TopBelts[a].SetActive(true);
				BottomBelts[a].SetActive(true);
			}
		}
	
	}

	/// <summary>
	/// Only a sign pointing left is flipped, so repeated calls leave right-moving values as they
	/// are.
	/// </summary>
	public void MakeGoRight()
	{
		if(Modder < 0)
		{
			Modder = -Modder;
		}
		if(Mover.MoveSpeed < 0)
		{
			Mover.MoveSpeed = - Mover.MoveSpeed;
		}
	
	}

	public void MakeGoLeft()
	{
		if(Modder > 0)
		{
			Modder = -Modder;
		}
		if(Mover.MoveSpeed > 0)
		{
			Mover.MoveSpeed = - Mover.MoveSpeed;
		}
	}


}
