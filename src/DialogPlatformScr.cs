/*
 * Drives a platform the player can stand on or stand beside. Each frame it locates the player,
 * toggles the solid box collider based on the player's movement state and height, and decides
 * whether the player is beside it inside the trigger, which shows the action icon and allows
 * pickup. It also forces Grounded when the player is above the box while flagged as on it. On
 * enable, a white overlay starts opaque and fades out; once it drops below half alpha, the dialog
 * sprites, box sprites, core material and UI texts fade toward full alpha. Values supplies the
 * tolerance (index 0), the white fade speed (1), the transparent alpha (2) and the base fade speed
 * (3).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogPlatformScr : MonoBehaviour {
	
	public GameObject DialogObjt;
	public tk2dSprite DialogSprite;
	public GameObject DialogObjt2;
	public tk2dSprite DialogSprite2;
	public GameObject DialogBoxObjt;
	public tk2dSprite DialogBoxSprite;
	public GameObject DialogBoxObjt2;
	public tk2dSprite DialogBoxSprite2;
	public GameObject WhiterObjt;
	tk2dSprite WhiterSprite;
	public GameObject ActionIcon;

	public BoxCollider Boxer;
	public BoxCollider Triggert;
	
	public GameObject CoreBox;
	public Renderer CoreRend;
	public GameObject OutterBox;
	public Renderer OutterRend;

	public GameObject CanvasParentObjt;
	public Text[] TextObjts;

	GameObject PlayerS;
	Explore_Movement Explorer;

	/// <summary>
	/// Set only by a collision from above inside the collider's x/z bounds; cleared on collision
	/// exit and on enable.
	/// </summary>
	public bool PlayerOnThis;

	public float PlatformOffset;
	public float PlayerYOffset;
	public bool PreOffset;

	tk2dSpriteAnimator MinatorP;

	public Explore_Movement.PlayerRotts PlatformSide;

	public bool AtSide;

	/// <summary>
	/// Follows the player's trigger enter and exit events.
	/// </summary>
	bool PlayerHere;
	public bool CanPickup;

	/// <summary>
	/// Absolute x distance between the player and the platform's pivot at landing.
	/// </summary>
	public float RelativePos;
	Vector3 PreezePos;

	public enum Modes {NoHelper, Helper}
	public Modes Mode;

	public enum WhiteStaters {Fading, Faded}
	public WhiteStaters WhiteState;

	public enum DialoggerStates {Solid, Transparent}
	public DialoggerStates BaseStaters;

	/// <summary>
	/// Needs entries up to index 3 once the fades run.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public enum PlatModes {OldMode, NewMode}
	public PlatModes PlatMode;

	public Shader MatsShader;

	bool FoundP;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnCollisionEnter(Collision IsOn)
	{
		// A hit counts only when the player's pivot is above the platform's pivot and inside the
		// collider's x/z bounds, so side bumps leave PlayerOnThis unchanged.
		if(IsOn.gameObject.tag == "Player" && IsOn.gameObject.transform.position.y > transform.position.y)
		{
			Vector3 PlayerPos = IsOn.transform.position;

			if(PlayerPos.x >= GetComponent<Collider>().bounds.min.x)
			{
				if(PlayerPos.x <= GetComponent<Collider>().bounds.max.x)
				{
					if(PlayerPos.z >= GetComponent<Collider>().bounds.min.z)
					{
						if(PlayerPos.z <= GetComponent<Collider>().bounds.max.z)
						{
							PlayerOnThis = true;		

							// Both branches give the absolute distance: platform x 5 and player x
							// 3.5 yield 1.5.
							if(PlayerPos.x < transform.position.x)
							{
								RelativePos = transform.position.x - PlayerPos.x;
							}

							if(PlayerPos.x >= transform.position.x)
							{
								RelativePos = PlayerPos.x - transform.position.x;
							}				

						}
					}
				}
			}
		}
	}

	void OnCollisionExit(Collision IsOn)
	{
		if(IsOn.gameObject.tag == "Player")
		{
			PlayerOnThis = false;
		}
	}

	void OnTriggerEnter(Collider IsOn)
	{
		if(IsOn.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}

	void OnTriggerExit(Collider IsOn)
	{
		if(IsOn.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	void Awake ()
	{
		// PreOffset forces 0.13, and any offset still zero or negative falls back to 0.065.
		if(PreOffset == true)
		{
			PlatformOffset = 0.13f;
		}

		if(PlatformOffset <= 0.0f)
		{
			PlatformOffset = 0.065f;
		}

		// These lookups overwrite whatever sprite was assigned in the inspector.
		DialogSprite = DialogObjt.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		WhiterSprite = WhiterObjt.GetComponent(typeof(tk2dSprite)) as tk2dSprite;

		if(DialogObjt2 != null)
		{
			DialogSprite2 = DialogObjt2.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
			DialogBoxSprite = DialogBoxObjt.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
			DialogBoxSprite2 = DialogBoxObjt2.GetComponent(typeof(tk2dSprite)) as tk2dSprite;

			
			CoreRend = CoreBox.GetComponent(typeof(Renderer)) as Renderer;
			if(OutterBox != null)
			{
				OutterRend = OutterBox.GetComponent(typeof(Renderer)) as Renderer;
			}

			// Assigning a second dialog object selects NewMode whatever the inspector says;
			// otherwise the inspector value stays.
			PlatMode = PlatModes.NewMode;
		}
	}

	void OnEnable ()
	{
		PlayerOnThis = false;

		switch(PlatMode)
		{
			case PlatModes.OldMode:

				// OldMode only resets the overlay to opaque and the dialog sprite to invisible, so
				// both fades restart.
				MakeSpritterAlphaM(ref WhiterSprite, 1.0f);
				WhiteState = WhiteStaters.Fading;

				MakeSpritterAlphaM(ref DialogSprite, 0.0f);

				BaseStaters = DialoggerStates.Solid;

			break;

			case PlatModes.NewMode:

				ShaderCheckerM(ref CoreRend);
				if(OutterRend != null){ShaderCheckerM(ref OutterRend);}

				// RGB is set before alpha because MakeMatAlphaM keeps the existing color, so the
				// core fades in as black and the outer box fades out as white.
				CoreRend.materials[0].color = Color.black;
				if(OutterRend != null){OutterRend.materials[0].color = Color.white;}

				MakeSpritterAlphaM(ref WhiterSprite, 1.0f);
				if(OutterRend != null){MakeMatAlphaM(ref OutterRend, 1.0f);}
				WhiteState = WhiteStaters.Fading;
			
				MakeSpritterAlphaM(ref DialogSprite, 0.0f);
				MakeSpritterAlphaM(ref DialogSprite2, 0.0f);
				MakeSpritterAlphaM(ref DialogBoxSprite, 0.0f);
				MakeSpritterAlphaM(ref DialogBoxSprite2, 0.0f);
				MakeTextOverAlphaM(0.0f);
			
				MakeMatAlphaM(ref CoreRend, 0.0f);
			
				BaseStaters = DialoggerStates.Solid;
			
				// Local rotations are zeroed so the children line up with the platform yaw chosen
				// below.
				DialogObjt.transform.localRotation = Quaternion.Euler(Vector3.zero);
				DialogObjt2.transform.localRotation = Quaternion.Euler(Vector3.zero);
				CoreBox.transform.localRotation = Quaternion.Euler(Vector3.zero);
				if(OutterBox != null){OutterBox.transform.localRotation = Quaternion.Euler(Vector3.zero);}

				// The yaw is the facing's named angle plus 180, modulo 360; Right270 gives 450,
				// which becomes 90.
				switch(PlatformSide)
				{
					case Explore_Movement.PlayerRotts.Normal0:
				
						transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
				
					break;

					case Explore_Movement.PlayerRotts.Left90:

						transform.rotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);

					break;

					case Explore_Movement.PlayerRotts.Back180:

						transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

					break;

					case Explore_Movement.PlayerRotts.Right270:

						transform.rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);

					break;
				}

			break;
		}

		// Records whether the movement component was already cached before this enable.
		if(Explorer == null){FoundP = false;}else{FoundP = true;}

	
	}
	
	void ShaderCheckerM (ref Renderer Rend)
	{
		// The Unity object test skips the swap when no shader is assigned.
		if(MatsShader && Rend.materials[0].shader != MatsShader)
		{
			Rend.materials[0].shader = MatsShader;
		}
	}
	
	// Update is called once per frame
	void Update () {

	// CollControlM runs first because it performs the player lookup that the later steps depend
	// on.
	CollControlM();

	WhiteFaderM();

	BaseFaderM();

	PlayerLanderFailsafeM();
	
	}

	void PlayerLanderFailsafeM ()
	{
		if(PlayerS != null)
		{
			// Grounded is forced only when the player is above this BoxCollider's top, inside its
			// x/z bounds, and also flagged as on it.
			BoxCollider Gr = GetComponent<BoxCollider>();

			if(PlayerS.transform.position.y > Gr.bounds.max.y)
			{
				if(PlayerS.transform.position.x >= Gr.bounds.min.x)
				{
					if(PlayerS.transform.position.x <= Gr.bounds.max.x)
					{
						if(PlayerS.transform.position.z >= Gr.bounds.min.z)
						{
							if(PlayerS.transform.position.z <= Gr.bounds.max.z)
							{
								if(PlayerOnThis == true)
								{
									if(PlayerS.GetComponent<Explore_Movement>().Exp_State != Explore_Movement.Exploring_States.Grounded)
									{
										PlayerS.GetComponent<Explore_Movement>().Exp_State = Explore_Movement.Exploring_States.Grounded;
									}
								}
							}
						}
					}
				}
			}
		}
	}

	void RenderPrioritiesCheckerM ()
	{
		if(CanvasParentObjt != null)
		{
			switch(PlatformSide)
			{
				case Explore_Movement.PlayerRotts.Normal0: 

				break;
				
				case Explore_Movement.PlayerRotts.Left90:

				break;
				
				case Explore_Movement.PlayerRotts.Back180:

				break;
				
				case Explore_Movement.PlayerRotts.Right270:

				break;
			}
		}
	}
	
	void HeighOffsetCheckerM ()
	{
		if(PlayerOnThis == true && NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0") == true && PlayerS.transform.position.y < transform.position.y + PlayerYOffset)
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, transform.position.y + PlayerYOffset, PlayerS.transform.position.z);
		}
	}

	void BaseFaderM ()
	{

		
		BaseStateSetterM();

		// The base fade starts only after the white overlay drops under half alpha.
		if(WhiterSprite.color.a < 0.5f)
		{
			switch(BaseStaters)
			{
				case DialoggerStates.Solid: BaseSpriteAlphaMakerM(1.0f); break;
				case DialoggerStates.Transparent: BaseSpriteAlphaMakerM(Values[2].ParamValue); break;
			}
		}
	}

	void BaseSpriteAlphaMakerM (float ToMake)
	{
		float PrevAlpha = DialogSprite.color.a;

		// A dead band of Values[0] around the target stops the lerp. With Values[3] at 5 and 60
		// frames per second, each frame closes about 8.3% of the remaining gap.
		if(PrevAlpha < ToMake - Values[0].ParamValue || PrevAlpha > ToMake + Values[0].ParamValue)
		{
			float NewAlpha = Mathf.Lerp(PrevAlpha, ToMake, Values[3].ParamValue * Time.deltaTime);

			MakeSpritterAlphaM(ref DialogSprite, NewAlpha);

			// DialogSprite2 is present only for NewMode setups, so the box sprites, core material
			// and texts fade together with it only then.
			if(DialogSprite2 != null)
			{
				MakeSpritterAlphaM(ref DialogSprite2, NewAlpha);
				MakeSpritterAlphaM(ref DialogBoxSprite, NewAlpha);
				MakeSpritterAlphaM(ref DialogBoxSprite2, NewAlpha);
				MakeMatAlphaM(ref CoreRend, NewAlpha);
				MakeTextOverAlphaM(NewAlpha);
			}
		}
	}

	void BaseStateSetterM ()
	{
		// Each lookup returns early, so the player and then its components are fetched on separate
		// calls before the state is touched.
		if(PlayerS == null)
		{			
			Trackingtong.PlayerFindingMethod2(ref PlayerS);

			return;
		}
		
		if(Explorer == null)
		{
			MinatorP = PlayerS.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
			Explorer = PlayerS.GetComponent(typeof(Explore_Movement)) as Explore_Movement;

			return;
		}

		// Once the player is known, the state is pinned to Solid every frame.
		if(BaseStaters != DialoggerStates.Solid)
		{
			BaseStaters = DialoggerStates.Solid;
		}
	}

	void WhiteFaderM ()
	{
		switch(WhiteState)
		{
			case WhiteStaters.Fading: WhiteFadingM(); break;
		}
	}

	void WhiteFadingM ()
	{
		// The lerp only approaches zero, so the Values[0] threshold is what ends the fade: alpha
		// then snaps to 0 and the state becomes Faded. With Values[1] at 3 and 60 frames per
		// second, alpha shrinks by 5% each frame.
		if(WhiterSprite.color.a > Values[0].ParamValue)
		{
			// While the overlay is still above 0.8, both box animators start the clip named on the
			// first box's PlayAnimOnEnableScr, unless the first box is already playing it.
			if(WhiterSprite.color.a > 0.8f && DialogBoxObjt != null && DialogBoxObjt2 != null)
			{
				if((DialogBoxObjt.GetComponent(typeof(PlayAnimOnEnableScr)) as PlayAnimOnEnableScr).AnimToPlay != "")
				{
					if((DialogBoxObjt.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator).IsPlaying((DialogBoxObjt.GetComponent(typeof(PlayAnimOnEnableScr)) as PlayAnimOnEnableScr).AnimToPlay) == false)
					{
						DialogBoxObjt2.GetComponent<tk2dSpriteAnimator>().Play((DialogBoxObjt.GetComponent(typeof(PlayAnimOnEnableScr)) as PlayAnimOnEnableScr).AnimToPlay);
						DialogBoxObjt.GetComponent<tk2dSpriteAnimator>().Play((DialogBoxObjt.GetComponent(typeof(PlayAnimOnEnableScr)) as PlayAnimOnEnableScr).AnimToPlay);

					}
				}
			}
		
			float NewA = Mathf.Lerp(WhiterSprite.color.a, 0.0f, Values[1].ParamValue * Time.deltaTime);

			MakeSpritterAlphaM(ref WhiterSprite, NewA);

			if(OutterRend != null)
			{
				MakeMatAlphaM(ref OutterRend, NewA);
			}
		}
		else
		{
			MakeSpritterAlphaM(ref WhiterSprite, 0.0f);

			if(OutterRend != null)
			{
				MakeMatAlphaM(ref OutterRend, 0.0f);
			}

			WhiteState = WhiteStaters.Faded;
		}
	}

	void MakeTextOverAlphaM (float Maker)
	{
		if(TextObjts.Length > 0)
		{
			// Null entries are skipped.
			for(int T = 0; T < TextObjts.Length; T++)
			{
				if(TextObjts[T] != null)
				{
					MakeTextsAlphaM(ref TextObjts[T], Maker);
				}
			}
		}
	}

	void MakeTextsAlphaM (ref Text Spritter, float Maker)
	{
		Color PrevCol = Spritter.color;
		PrevCol.a = Maker;
		Spritter.color = PrevCol;
	}

	/// <summary>
	/// Only alpha changes; RGB is kept.
	/// </summary>
	void MakeSpritterAlphaM (ref tk2dSprite Spritter, float Maker)
	{
		Color PrevCol = Spritter.color;
		PrevCol.a = Maker;
		Spritter.color = PrevCol;
	}

	void MakeMatAlphaM (ref Renderer Spritter, float Maker)
	{
		Color PrevCol = Spritter.materials[0].color;
		PrevCol.a = Maker;
		Spritter.materials[0].color = PrevCol;
	}

	void CollControlM ()
	{
		// Nothing below runs until both the player and its components are found, and each lookup
		// uses up one frame.
		if(PlayerS == null)
		{
			
			Trackingtong.PlayerFindingMethod2(ref PlayerS);

			return;
		}
		
		if(Explorer == null)
		{
			MinatorP = PlayerS.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
			Explorer = PlayerS.GetComponent(typeof(Explore_Movement)) as Explore_Movement;

			return;
		}

		PosHelperM();
		
		if(FoundP == false){FoundP = true;}



		CollDetectM();

		TriggerDetectM();

		// Set every frame once the player is known; the sprite child turns toward the camera while
		// this is true.
		AtSide = true;
	}

	void PosHelperM ()
	{
		// Helper mode keeps the platform level with the player on the walking axis. For Normal0 or
		// Back180 facing it copies the player's z, otherwise the player's x.
		switch(Mode)
		{
			case Modes.Helper:


				if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 || Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y, PlayerS.transform.position.z);
				}
				else
				{
					transform.position = new Vector3(PlayerS.transform.position.x, transform.position.y, transform.position.z);
				}

			break;
		}
	}

	void TriggerDetectM ()
	{
		// The trigger is re-enabled every frame.
		Triggert.enabled = true;

		if(PlayerHere == true)
		{
			Trackingtong.ActionIconEnabler(ActionIcon, CanPickup);

			Vector3 PlayPos = PlayerS.transform.position;

			bool InTrigger = false;

			// Besides the trigger event, the player's pivot must also lie within the trigger's x/z
			// bounds.
			if(PlayPos.x >= Triggert.bounds.min.x)
			{
				if(PlayPos.x <= Triggert.bounds.max.x)
				{
					if(PlayPos.z >= Triggert.bounds.min.z)
					{
						if(PlayPos.z <= Triggert.bounds.max.z)
						{
							InTrigger = true;
						} else {InTrigger = false;}
					} else {InTrigger = false;}
				} else {InTrigger = false;}
			} else {InTrigger = false;}

			if(InTrigger == true)
			{
				if(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					if(PlayerOnThis == false)
					{
						// Pickup needs the player grounded, inside the trigger, not on the
						// platform, and below the solid box's top, meaning beside it rather than
						// above it.
						if(PlayPos.y < Boxer.bounds.max.y)
						{
							CanPickup = true;

							ActionIcon.transform.rotation = PlayerS.transform.rotation;
						}
						else{CanPickup = false;}
					}
					else{CanPickup = false;}
				}
				else{CanPickup = false;}
			}
			else{CanPickup = false;}
		}
		else
		{
			Trackingtong.ActionIconEnabler(ActionIcon, false);

			CanPickup = false;
		}
	}

	void CollDetectM ()
	{
		switch(Explorer.Exp_State)
		{
			case Explore_Movement.Exploring_States.Swinming:

				// While swimming: rising water at or below the platform's y turns the collider
				// off, and descending with water above it turns the collider on.
				if(Explorer.WaterAscend == true && Explorer.CurWater <= transform.position.y)
				{
					Boxer.enabled = false;
				}

				if(Explorer.WaterDescend == true && Explorer.CurWater > transform.position.y)
				{
					Boxer.enabled = true;
				}

			break;

			case Explore_Movement.Exploring_States.Grounded:
				
				// While grounded: the collider is off unless the player is on the platform, and
				// even then it is off when CurAir is below the platform's y.
				if(PlayerOnThis == false)
				{
					Boxer.enabled = false;
				}

				if(PlayerOnThis == true && Explorer.CurAir < transform.position.y)
				{
					Boxer.enabled = false;
				}

			break;

			case Explore_Movement.Exploring_States.Airborne:
				
				// While airborne: the collider turns on only when CurAir reaches y plus the
				// offset, for example 2.065 for y 2, and neither jump-start clip is playing.
				if(Explorer.CurAir >= transform.position.y + PlatformOffset)
				{
					if(MinatorP.IsPlaying("L Jump A") == false && MinatorP.IsPlaying("R Jump A") == false)
					{
						Boxer.enabled = true;
					}
				}
				else if(Explorer.CurAir < transform.position.y + PlatformOffset)
				{
					Boxer.enabled = false;
				}
			
			break;
		}
	}
}
