/*
 * Shows a one-time prompt over a combat option and unlocks that option when the prompt finishes.
 * Start hides the sprite, and Update keeps looking up the target by name. Once the target is
 * found, a zero AblingPref hides it and leaves this prompt Inactive until MakeBootM is called; a
 * set pref switches the prompt off at once. MakeBootM copies the target's look and place, then
 * Update fades in, flashes a full-screen filter for a set time and re-enables the target. It then
 * fires stars through Manager, fades out and stores the pref so the sequence never repeats.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombatObjtAblerScr : MonoBehaviour 
{
	//Paths ---------------------------------------
	public string AblingPref;
	public string TargetObjName;
	public GameObject TargetObjt;
	tk2dSprite Spritter;
	public string KeyboardSprite;
	public string ControllerSprite;
	public Texture2D WhiteFilter;
	//--------------------------------------------

	//Star Makage -------------------------
	public CombatLimitersManagerScr Manager;
	public Color StarsColor;
	//------------------------------------

	//BUTTONS POP STUFF -------------
	public enum Staters {FadingIn, Flashing, FadingOut, Inactive, FindingObjt, Done}
	public Staters CurrState;

	/// <summary>
	/// Values slots as used here: 0 flash end time, 1 flash start time, 2 current time, 3 fade-in
	/// step per frame, 4 flash length in seconds, 5 fade-out step per frame.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public int Specc;
	public bool UseSpec;

	//-------------------------------

	// Use this for initialization
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();

		// Keeps white but fully transparent, so nothing shows until MakeBootM starts FadingIn.
		Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0f);

		CurrState = Staters.FindingObjt;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
			{
			case Staters.FindingObjt:
				FindingObjtM();
				break;
			case Staters.FadingIn:
				FadingInM();
				break;
			case Staters.Flashing:
				FlashingM();
				break;
			case Staters.FadingOut:
				FadingOutM();
				break;
			}
	}

	/// <summary>
	/// The filter is drawn only while Flashing and takes the sprite's colour, which is opaque white
	/// when the flash begins.
	/// </summary>
	void OnGUI()
	{
		if(CurrState == Staters.Flashing)
		{
			GUI.color = Spritter.color;
			GUI.depth = 4;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter );
		}
	}

	void TestPressM()
	{
	}

	void FadingOutM()
	{
		Color SpriteColor = Spritter.color;
		if(SpriteColor.a > 0f)
		{
			// Steps are per frame, not scaled by deltaTime, so the fade length depends on frame
			// rate.
			SpriteColor.a -= Values[5].ParamValue;

			Spritter.color = SpriteColor;

		}
		else
		{
			// Setting the pref to 1 makes FindingObjtM disable this prompt at once in later
			// scenes, leaving the target visible.
			PlayerPrefs.SetInt(AblingPref, 1);

			CurrState = Staters.Done;

			this.gameObject.SetActive(false);
		}
	}

	void FlashingM()
	{
		Values[2].ParamValue = Time.time;

		// Example: with slot 4 at 1.5 and a flash starting at time 10, the target comes back on
		// the first frame after time 11.5.
		if(Values[2].ParamValue > Values[0].ParamValue)
		{

			TargetObjt.SetActive(true);
			if(UseSpec)
			{
				Manager.ActivateParticlerM(transform.position, StarsColor, Specc);
			}
			else
			{
				Manager.ActivateParticlerM(transform.position, StarsColor);
			}


			CurrState = Staters.FadingOut;
		}
	}

	void FadingInM()
	{
		Color SpriteColor = Spritter.color;

		// Once alpha is near 1 it is snapped to exactly 1 before the flash, so the filter starts
		// fully opaque.
		if(SpriteColor.a < 0.975f)
		{
			SpriteColor.a += Values[3].ParamValue;

			Spritter.color = SpriteColor;
		}
		else
		{
			SpriteColor.a = 1f;

			Spritter.color = SpriteColor;

			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

			CurrState = Staters.Flashing;


		}
	}

	void FindingObjtM()
	{
		if(TargetObjt == null)
		{
			// GameObject.Find runs every frame until the target exists; it only finds active
			// objects.
			if(GameObject.Find(TargetObjName))
			{
				TargetObjt = GameObject.Find(TargetObjName);
					

			}
		}
		else
		{
			// GetInt returns 0 for a missing key, so an option that was never unlocked starts
			// hidden.
			if(PlayerPrefs.GetInt(AblingPref) == 0)
			{
				TargetObjt.SetActive(false);

				CurrState = Staters.Inactive;
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}
	}

	public void MakeBootM(int Spec)
	{
		Specc = Spec;
		UseSpec = true;

		// The prompt takes the target's parent and scale so it lines up with the target under the
		// same transform.
		this.transform.parent = TargetObjt.transform.parent;
		this.transform.localScale = TargetObjt.transform.localScale;

		tk2dSprite Sprit = TargetObjt.GetComponent<tk2dSprite>();
		Spritter.Collection = Sprit.Collection;
		Spritter.scale = Sprit.scale; 

		// Only the keyboard and PC controller inputs pick a sprite; any other input keeps the
		// current one.
		switch(GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
			Spritter.SetSprite(KeyboardSprite);
			break;
		case Explore_Movement.InputType.PcController:
			Spritter.SetSprite(ControllerSprite);
			break;
		}

		Vector3 ObjPosit = TargetObjt.transform.position;
		// Shifts z by a tiny amount so the prompt sits on the target without sharing its exact
		// depth.
		this.transform.position = new Vector3(ObjPosit.x, ObjPosit.y, ObjPosit.z - 0.0001f);

		CurrState = Staters.FadingIn;

	}

	/// <summary>
	/// Same setup as the overload above, but leaves UseSpec as it was, so the stars use whatever
	/// count was set before.
	/// </summary>
	public void MakeBootM()
	{

		this.transform.parent = TargetObjt.transform.parent;
		this.transform.localScale = TargetObjt.transform.localScale;

		tk2dSprite Sprit = TargetObjt.GetComponent<tk2dSprite>();
		Spritter.Collection = Sprit.Collection;
		Spritter.scale = Sprit.scale; 

		switch(GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
			Spritter.SetSprite(KeyboardSprite);
			break;
		case Explore_Movement.InputType.PcController:
			Spritter.SetSprite(ControllerSprite);
			break;
		}

		Vector3 ObjPosit = TargetObjt.transform.position;
		this.transform.position = new Vector3(ObjPosit.x, ObjPosit.y, ObjPosit.z - 0.0001f);

		CurrState = Staters.FadingIn;

	}
}
