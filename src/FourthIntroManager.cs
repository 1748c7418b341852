/*
 * Plays a scripted intro as a per-frame state machine: Update calls the handler for CurrState, and
 * each handler assigns the next state once its condition holds, usually a dialog being disabled, a
 * timer running out or a position being reached. The path goes from Idle through a pick-up box
 * that slides in, holds and slides out, then two dialogs, a character walking in and out, and a
 * fade that loads the next level. Handlers only move BaseRect and GuiColorer, and OnGUI reads
 * those with CurrState to draw the box or the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FourthIntroManager : MonoBehaviour {

	public enum ManagerStates {Idle, OverSword, TalkingAmino, Fading,ShowingPickUp, PickHolding, PickLeaving, AwaitingAmino, WhoThere};
		    public ManagerStates CurrState;
	public GameObject LosTerrybles;
	public DialogScript SwordDialogger;
	/// <summary>
	/// Lets IdleM's setup run once, on the first frame SwordDialogger is enabled, and then makes
	/// that dialog's later disabling the cue to leave Idle.
	/// </summary>
	bool StartedTalk;

	public DialogScript FirstDiag;
	public DialogScript SecondDiag;

	public GameObject PlayerS;
	public GameObject PPickup;
	Explore_Movement Explorer;
	tk2dSpriteAnimator PlayAmminator;

	public GameObject TheAminowana;
	tk2dSpriteAnimator AminoAmminator;
	public float AminowanaSpeed;
	public float AminowanaTargetX;
	/// <summary>
	/// Its alpha gates every OnGUI draw: it is zero after Start, 1 when the pick-up box appears,
	/// zero again when the box leaves, and then raised by FadingM to fade Filter in.
	/// </summary>
	Color GuiColorer = Color.white;
	public Texture2D Filter;
	public float FadeSpeed;
	public AudioClip[] Clips;



	public Rect BaseRect;

	public Texture2D BoxText;
	public Rect BoxRect;
	

	/// <summary>
	/// Used by index: 0 hold end time, 1 hold start, 2 current time, 3 slide-in target y, 4
	/// per-frame y step, 5 hold seconds, 6 slide-out target y. With fewer than seven entries the
	/// pick-up states throw.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public string Line1;
	public int Line1OffsetX;
	public int Line1OffsetY;

	public string Line2;
	public int Line2OffsetX;
	public int Line2OffsetY;
	public string Line3;
	public int Line3OffsetX;
	public int Line3OffsetY;

	public GUIStyle LettersStyle;

	Matrix4x4 Matrixt;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	bool StartedGoing;
	bool Pickec;


	void Start () {
		StartedTalk = false;


		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();

		AminoAmminator = TheAminowana.GetComponent<tk2dSpriteAnimator>();
		GuiColorer.a = 0.0f;

	}
	
	void Update () {


		UberM ();




	}

	void OnGUI(){

		GUI.depth = 0;
		GUI.color = GuiColorer;

		if (CurrState == ManagerStates.Fading) {
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);




		} 

		if (CurrState == ManagerStates.ShowingPickUp || CurrState == ManagerStates.PickHolding ||CurrState == ManagerStates.PickLeaving) {

			Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
			GUI.matrix = Matrixt;

			GUI.DrawTexture (DrawerAdderM(BoxRect.x , BoxRect.y,BoxRect.width ,BoxRect.height), BoxText);


			GUI.Label (DrawerAdderM(Line1OffsetX,Line1OffsetY,1,1), Line1, LettersStyle);
			GUI.Label (DrawerAdderM(Line2OffsetX,Line2OffsetY,1,1), Line2, LettersStyle);
			GUI.Label (DrawerAdderM(Line3OffsetX,Line3OffsetY,1,1), Line3, LettersStyle);
		}
	
	}

	/// <summary>
	/// Offsets BaseRect field by field, e.g. BaseRect (100, 50, 200, 40) plus (10, 5, 1, 1) gives
	/// (110, 55, 201, 41), so changing BaseRect.y moves the box and all three labels together.
	/// </summary>
	Rect DrawerAdderM(float AddToX, float AddToY, float AddToSiX,float AddToSiY ){
		Rect RecToSend = new Rect (BaseRect.x + AddToX, BaseRect.y + AddToY, BaseRect.width +AddToSiX, BaseRect.height  + AddToSiY);
		return RecToSend;

	}

	void UberM(){
		switch (CurrState) {
		case ManagerStates.Idle:
			IdleM ();
			break;


		case ManagerStates.OverSword:
			OnSwordM ();
			break;

		case ManagerStates.ShowingPickUp:
			ShowingPickUpM ();
			break;

		case ManagerStates.PickHolding:
			PickUpHoldingM ();
			break;
		case ManagerStates.PickLeaving:
			PickLeavingM ();
			break;

		case ManagerStates.WhoThere:
			WhoThereM ();
			break;
		case ManagerStates.AwaitingAmino:
			AwaitingAminoM ();
			break;
		case ManagerStates.TalkingAmino:
			TalkingAminoM ();
			break;
		case ManagerStates.Fading:
			FadingM ();
			break;
		}

	}

	/// <summary>
	/// The alpha grows by FadeSpeed per frame, so the fade's length follows the frame rate:
	/// FadeSpeed 0.02 from 0 reaches 1 after 50 frames. It starts at 0 because PickLeavingM zeroed
	/// it, and the level loads on the first frame it is at least 1.
	/// </summary>
	void FadingM (){

		AminoAmminator.Play ("Aminowana L Walk");
		TheAminowana.transform.Translate (Vector3.left * AminowanaSpeed * Time.deltaTime);

		if (GuiColorer.a < 1.0f) {
			GuiColorer.a += FadeSpeed;



		} else {
			Application.LoadLevel ("Castle Intro Main Room");
		}


	}
	IEnumerator WaitToFade(){
		yield return new WaitForSeconds (2.5f - 1.1f);
		CurrState = ManagerStates.Fading;
	}

	/// <summary>
	/// After SecondDiag closes the character walks left each frame, and StartedGoing lets
	/// WaitToFade start only once, so the fade begins 1.4 seconds of scaled time later.
	/// </summary>
	void TalkingAminoM(){
	


		KeepPlayerInOther ();

		if (SecondDiag.enabled == false) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			AminoAmminator.Play("Aminowana L Walk");
			Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(),Clips[0]);
			TheAminowana.transform.Translate (Vector3.left * AminowanaSpeed * Time.deltaTime);

			if (StartedGoing == false) {
				StartCoroutine (WaitToFade ());
				StartedGoing = true;
			}
		}

	}

	/// <summary>
	/// On reaching AminowanaTargetX the character idles and SecondDiag opens. The player's
	/// constraints then drop the X freeze that IdleM set, while rotation and Z stay frozen.
	/// </summary>
	void AwaitingAminoM(){
		PlayAmminator.Play ("L Idle");

		if(TheAminowana.transform.position.x < AminowanaTargetX){
		AminoAmminator.Play("Aminowana R Walk");
			Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(),Clips[0]);
		TheAminowana.transform.Translate (Vector3.right * AminowanaSpeed * Time.deltaTime);
	} else {
		AminoAmminator.Play("Aminowana R Idle");
			Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(),Clips[1]);
			TheAminowana.GetComponent<AudioSource>().Stop();
		SecondDiag.enabled = true;
		CurrState = ManagerStates.TalkingAmino;
			Explorer.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation
				| RigidbodyConstraints.FreezePositionZ;
	
	}

	
	}


	void WhoThereM(){
		if (FirstDiag.enabled == false) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CurrState = ManagerStates.AwaitingAmino;
		}
	}

	/// <summary>
	/// Decreases BaseRect.y until it is at or below Values[6], e.g. y 80 with step 10 and target 0
	/// takes eight frames. It then hides the box by zeroing alpha and opens FirstDiag, which
	/// WhoThereM waits on.
	/// </summary>
	void PickLeavingM(){
		KeepPlayerInOther ();

		Explorer.MovementVector = Vector3.zero;
		Explorer.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

		if (BaseRect.y > Values [6].ParamValue) {
			BaseRect.y -= Values [4].ParamValue;
		} else {
			GuiColorer.a = 0.0f;
			if (Explorer.Over_State != Explore_Movement.Player_States.Other) {
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			}


			Trackingtong.KeepPlayerIdleAndStaticM ("Sword L Talk", "Sword R Talk");

			Explorer.MovementVector = Vector3.zero;
			Explorer.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;


			FirstDiag.enabled = true;
			CurrState = ManagerStates.WhoThere;
		}




	}
	/// <summary>
	/// Refreshes Values[2] with Time.time and leaves once it passes the deadline that
	/// ShowingPickUpM stored in Values[0].
	/// </summary>
	void PickUpHoldingM(){
		Values[2].ParamValue= Time.time;

		if(Values[2].ParamValue > Values[0].ParamValue){
			CurrState = ManagerStates.PickLeaving;
		}
	}


	/// <summary>
	/// Increases BaseRect.y by Values[4] until it reaches Values[3], and a step that doesn't divide
	/// the distance overshoots by less than one step. It then sets the hold deadline Values[0] to
	/// now plus Values[5].
	/// </summary>
	void ShowingPickUpM(){
		KeepPlayerInOther ();

		Trackingtong.KeepPlayerIdleAndStaticM ("Sword L Talk", "Sword R Talk");

		Explorer.MovementVector = Vector3.zero;
		Explorer.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;


		if (BaseRect.y < Values [3].ParamValue) {
			BaseRect.y += Values [4].ParamValue;
		} else {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			CurrState = ManagerStates.PickHolding;


		}

	}


	void OnSwordM(){
		KeepPlayerInOther ();

		Explorer.MovementVector = Vector3.zero;
		Explorer.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;


		if (FirstDiag.enabled == false) {
			if (Explorer.Over_State != Explore_Movement.Player_States.Other) {
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			}


			if (Explorer.right) {
				PlayAmminator.Play ("Sword R Talk");

			} else if (Explorer.left) {
				PlayAmminator.Play ("Sword L Talk");
			}

			GuiColorer.a = 1.0f;
			CurrState = ManagerStates.ShowingPickUp;
		}




		


	}

	void KeepPlayerInOther(){
		if (Explorer.Over_State != Explore_Movement.Player_States.Other) {
			Explorer.Over_State = Explore_Movement.Player_States.Other;
		}
	}


	/// <summary>
	/// The first branch swaps LosTerrybles for TheAminowana and pins the player idle with X, Z and
	/// rotation frozen. The second branch runs on a later frame, once SwordDialogger is disabled,
	/// and shows the box.
	/// </summary>
	void IdleM(){
		if (StartedTalk == false && SwordDialogger.enabled == true) {
			Explorer.ForcedWalk = true;
			StartedTalk = true;

			TheAminowana.SetActive (true);
			LosTerrybles.SetActive (false);

			Explorer.Over_State = Explore_Movement.Player_States.Other;



			Trackingtong.KeepPlayerIdleAndStaticM ();

			if (Explorer.right) {
				PlayAmminator.Play ("Sword R Talk");

			} else if (Explorer.left) {
				PlayAmminator.Play ("Sword L Talk");
			}


			Explorer.MovementVector = Vector3.zero;
			Explorer.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

			Explorer.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

		}



		if (StartedTalk == true && SwordDialogger.enabled == false) {
			if (Explorer.Over_State != Explore_Movement.Player_States.Other) {
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			}
			Trackingtong.KeepPlayerIdleAndStaticM ("Sword L Talk", "Sword R Talk");

			GuiColorer.a = 1.0f;
			CurrState = ManagerStates.ShowingPickUp;
		}








	}
}
