/*
 * Lets the player hide in a spot by pressing interact while the spot is Useable. Hiding turns off
 * the player's renderer and capsule collider and freezes its rigidbody, saving the previous
 * constraints first. Pressing joystick button 2 leaves the spot, unless an enemy in the trigger
 * still has enabled health and a bribe component and is not dead. Trigger callbacks track whether
 * the player is present and which enemies overlap. An active LightImpeeder makes the spot
 * unusable. Each frame the icon is hidden first, the state is updated, and then the matching
 * sprite and behaviour run.
 */
using UnityEngine;
using System.Collections.Generic;

public class HidingSpotScr : MonoBehaviour
{
	public List<GameObject> Enemies = new List<GameObject>();
	public List<StringsBuilder> SpriteNames = new List<StringsBuilder>();

	public GameObject ActionIcon;
	public GameObject LightImpeeder;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private tk2dSprite Spritter;
	private bool PlayerHere;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private RigidbodyConstraints Constraints;
	public AudioClip HidingSound;
	public AudioClip UnhidingSound;
	public Staters CurrState;
	public enum Staters { Starting, Useable, Using, UnUseable }
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
		if (Detektor.gameObject.tag == "Enemy")
		{
			// Enemies are added without a duplicate check, so one enemy can appear more than once.
			Enemies.Add(Detektor.gameObject);
		}
	}
	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			// Stay sets the flag again on every physics step while the player overlaps.
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
		if (Detektor.gameObject.tag == "Enemy")
		{
			if (Enemies.Count > 0)
			{
				GameObject FoundEnem = Detektor.gameObject;
				// Walking backwards lets RemoveAt drop every copy of this enemy without skipping
				// entries.
				for (int i = Enemies.Count - 1; i >= 0; i--)
				{
					if (Enemies[i] == FoundEnem)
					{
						Enemies.RemoveAt(i);
					}
				}
			}
		}
	}
	void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
		CurrState = Staters.Starting;
	}

	void Update()
	{
		UberM();
	}
	void UberM()
	{
		IconDisablerM();
		DetectionM();
		// Starting has no case here, because DetectionM has already turned it into Useable or
		// UnUseable on this frame.
		switch (CurrState)
		{
			case Staters.Useable:
				MakeSpriteM(SpriteNames[0].Text);
				UseableM();
				break;
			case Staters.Using:
				MakeSpriteM(SpriteNames[1].Text);
				UsingM();
				break;
			case Staters.UnUseable:
				MakeSpriteM(SpriteNames[2].Text);
				break;
		}
	}
	void MakeSpriteM(string MakeName)
	{
		// Comparing names avoids setting the same sprite again every frame.
		if (Spritter.CurrentSprite.name != MakeName)
		{   
			 Spritter.SetSprite(MakeName);
		}
	}
	void UsingM()
	{
		// Both input types read the same button. No other input type can leave the spot.
		switch (Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.PcController:
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
				{
					QuitPressM();
				}
				break;
			case Explore_Movement.InputType.MouseAndKey:
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
				{
					QuitPressM();
				}
				break;
		}
	}
	void QuitPressM()
	{
		bool Can = true;
		if (Enemies.Count > 0)
		{
			for (int i = 0; i < Enemies.Count; i++)
			{
				// Destroyed enemies show up as null and are skipped.
				if (Enemies[i] != null)
				{
					// Leaving is blocked while any overlapping enemy has enabled health and a
					// bribe component but no dead-enemy script.
					if (Enemies[i].GetComponent<EnemyHealthPointsScript>() && Enemies[i].GetComponent<EnemyBribeScr>() &&  Enemies[i].GetComponent<EnemyHealthPointsScript>().enabled  &&  !Enemies[i].GetComponent<DeadEnemyScript>())
					{
						Can = false;
						break;
					}
				}
			}
		}
		if (Can)
		{
			// The player reappears at the spot's x. Constraints holds the value saved in
			// UsePressM, which runs before Using is ever entered.
			PlayerS.transform.position = new Vector3(transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
			Trackingtong.PlayOneShotOnSecondary(UnhidingSound);
			PlayerS.GetComponent<Renderer>().enabled = true;
			PlayerS.GetComponent<CapsuleCollider>().enabled = true;
			PlayerS.GetComponent<Rigidbody>().constraints = Constraints;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.Useable;
		}
	}
	void UseableM()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		if (PlayerHere)
		{
			if (Trackingtong.CheckIfCanInteract(Explorer))
			{
				UsePressM();
			}
		}
	}
	void UsePressM()
	{

		Trackingtong.PlayOneShotOnSecondary(HidingSound);
		Explorer.Over_State = Explore_Movement.Player_States.Other;
		PlayerS.GetComponent<Renderer>().enabled = false;
		// The rigidbody constraints are saved before freezing, so QuitPressM can restore them.
		Constraints = PlayerS.GetComponent<Rigidbody>().constraints;
		PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		PlayerS.GetComponent<CapsuleCollider>().enabled = false;
		CurrState = Staters.Using;
	}
	void DetectionM()
	{
		if (LightImpeeder != null)
		{
			if (LightImpeeder.activeInHierarchy)
			{
				if (CurrState != Staters.UnUseable && CurrState != Staters.Using)
				{
					CurrState = Staters.UnUseable;
				}
			}
			else
			{
				// Any state except Using becomes Useable, so hiding is never interrupted when the
				// light turns off. A player already hiding when the light turns on stays in Using
				// until they leave.
				if (CurrState == Staters.UnUseable || CurrState != Staters.Using)
				{
					CurrState = Staters.Useable;
				}
			}
		}
		else
		{
			// Without a LightImpeeder, the spot is never UnUseable.
			if (CurrState == Staters.UnUseable || CurrState != Staters.Using)
			{
				CurrState = Staters.Useable;
			}
		}
	}
	void IconDisablerM()
	{
		// Only UseableM shows the icon, so every other state hides it first.
		if (CurrState != Staters.Useable)
		{
			Trackingtong.ActionIconEnabler(ActionIcon, false);
		}
	}
}
