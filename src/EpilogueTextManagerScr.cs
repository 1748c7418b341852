/*
 * Types epilogue text into TextMesh lines one character at a time, after sliding a paper sprite
 * from an offscreen pose to an onscreen pose. Callers drive it: MakePaperAppearM starts the paper
 * move, StartMeM begins writing, SkipPressM finishes the current text at once, and
 * NextPictureMakerM steps to the next text or picture. Update runs the current state each frame
 * and times it through slots of the shared Values list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EpilogueTextManagerScr : MonoBehaviour {
	public List<TextMesh> Liners = new List<TextMesh>();
	public List<EpilogueTextBuilderScr> TextBuilder = new List<EpilogueTextBuilderScr>();
	
	/// <summary>
	/// Read by slot: 0 holds the next step or end time, 1 the interval start, 2 the paper move
	/// duration, 3 the delay between letters, and 4 the wrap limit for the counter in slot 5.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder>LetterSounds = new List<AudioClipsBuilder>();
	public bool FinishedAll;
	
	/// <summary>
	/// CurrentItem indexes TextBuilder, and CurrentTexter indexes the texts within that item.
	/// </summary>
	public int CurrentItem;
	public int CurrentTexter;
	
	public GameObject PaperObjt;
	private tk2dSprite Spritter;
	public Vector3 PaperOffscreenPos;
	public Vector3 PaperOffscreenRot;
	public Vector3 PaperOnScreenPos;
	public Vector3 PaperOnScreenRot;
	
	public Staters CurrState;
	public enum Staters 
		{
		AwaitingStart, 
		MovingPaperToPos,
		PaperAtPos,
		Writting,
		DoneWritting,
		};
		
	public GameObject FinalPic;
	
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	bool SOunded;

	// Use this for initialization-----------------			START GODDD
	void Start() {
		FinishedAll = false;
		SOunded = false;
		CurrentItem = 0;
		CurrentTexter = 0;
		Spritter = PaperObjt.GetComponent<tk2dSprite> ();
		IntegrityCheckerM ();
		// A factor of 0 puts the paper at its offscreen position and rotation.
		MakePaperPosAndRotM (0f);
		
		//Settting Volume
		Trackingtong.FinalLerpVolToZeroM(0f);
		Trackingtong.PlayerVolumesCheckerM();
		
		CurrState = Staters.AwaitingStart;
	}
	/// <summary>
	/// Pads each text with empty strings and false flags up to one per TextMesh, so 4 meshes and 2
	/// strings gets two empty strings added. It then clears every flag so writing can start over.
	/// </summary>
	void IntegrityCheckerM() {
		int Counter = 0;
		for ( int i = 0 ; i < TextBuilder.Count; i ++) {
			TextBuilder[i].DoneWritting= false;
			for ( int j = 0 ; j < TextBuilder[i].Liners.Count; j ++) {
				Counter = Liners.Count - TextBuilder[i].Liners[j].Liners.Count;
				if ( Counter > 0 ) {
					for ( int p = 0 ; p < Counter; p ++) {
						TextBuilder[i].Liners[j].Liners.Add("");
						
					}
				}
				Counter = Liners.Count - TextBuilder[i].Liners[j].Doners.Count;
				if ( Counter > 0 ) {
					for ( int p = 0 ; p < Counter; p ++) {
						TextBuilder[i].Liners[j].Doners.Add(false);
						
					}
				}
				for ( int p = 0 ; p < TextBuilder[i].Liners[j].Doners.Count; p ++) {
					TextBuilder[i].Liners[j].Doners[p] = false;
				}
			}
		}
		
		ClearTheTextM ();
	}//-----------------------------Integrity Checker


	// Update is called once per frame
	void Update()
	{
		UberM();
		

	}//---------------------------------		END UPDATEEEE





	//--------------------------------------------------------------------------------------
	void UberM() {
//-------------------------------State
				switch ( CurrState ) {
					case Staters.MovingPaperToPos:
						MovingPaperM ();
					break;
					case Staters.Writting:
						WrittingM ();
					break;
			} 
//-------------------------------		END State
	}
	
	/// <summary>
	/// Shows the whole current text at once and marks each of its lines written.
	/// </summary>
	public void SkipPressM() {
		for ( int i = 0 ; i < Liners.Count; i ++) {
			Liners[i].text= TextBuilder[CurrentItem].Liners[CurrentTexter].Liners[i];
			TextBuilder[CurrentItem].Liners[CurrentTexter].Doners[i] = true;
		}
		TextBuilder[CurrentItem].DoneWritting = true;
		Trackingtong.StopLoopedInSecondary ();
		CurrState = Staters.DoneWritting;
	}
	public void StartMeM() {
		ClearTheTextM ();
		CurrentTexter = 0;
		CurrentItem = 0;
		SOunded = false;
		TextBuilder[CurrentItem].DoneWritting = false;
		CurrState = Staters.Writting;
		
	}

	/// <summary>
	/// If CurrentTexter is on the item's last text, moves to text 0 of the next item and returns
	/// true; otherwise it steps to the next text and returns false.
	/// </summary>
	public bool NextPictureMakerM() {
		bool RTR = false;
		//--------------This Clears the screen
		ClearTheTextM ();
		if ( CurrentTexter >= TextBuilder[CurrentItem].Liners.Count - 1) {
			//--This Counts up Pictures
			CurrentTexter = 0;
			CurrentItem ++;

			SOunded = false;
			RTR = true;
		} else {
					//---------Counts up texts in the picture
			SOunded = false;
			TextBuilder[CurrentItem].DoneWritting = false;
			CurrentTexter ++;
		}
		CurrState =Staters.Writting;
		
		return RTR;
	}


	/// <summary>
	/// Also sets Booler to true once CurrentItem passes the last item; it never sets Booler back to
	/// false.
	/// </summary>
	public bool NextPictureMakerM(ref bool Booler) {
		bool RTR = false;
		//--------------This Clears the screen
		ClearTheTextM ();
		if ( CurrentTexter >= TextBuilder[CurrentItem].Liners.Count - 1) {
			//--This Counts up Pictures
			CurrentTexter = 0;
			CurrentItem ++;

			SOunded = false;
			RTR = true;
			if ( CurrentItem >= TextBuilder.Count ) {
				Booler = true;
			}
		} else {
					//---------Counts up texts in the picture
			SOunded = false;
			TextBuilder[CurrentItem].DoneWritting = false;
			CurrentTexter ++;
		}
		CurrState =Staters.Writting;
		
		return RTR;
	}


	public void ClearTheTextM() {
		for ( int i = 0 ; i < Liners.Count; i ++) {
			Liners[i].text = "";
		}
	}
	/// <summary>
	/// Each step runs once Time.time passes Values[0] and works on the first line still flagged
	/// unfinished. A mesh that already equals its target string gets its flag set; otherwise it
	/// gains one character.
	/// </summary>
	void WrittingM() {
		
		if ( FinalPic.activeInHierarchy == false ) {
			Trackingtong.PlayLoopedInSecondary (LetterSounds[0].Clip);
		} else {
			Trackingtong.StopLoopedInSecondary ();
		}
		if ( CurrentItem <= TextBuilder.Count - 1)
		if ( TextBuilder[CurrentItem].DoneWritting == false)

		if ( Time.time > Values[0].ParamValue ) {
				// Both branches break, so a step touches only one line. An empty padded line
				// matches at once and costs just one step.
				for ( int i = 0 ; i < TextBuilder[CurrentItem].Liners[CurrentTexter].Doners.Count; i ++ ) {
				if ( TextBuilder[CurrentItem].Liners[CurrentTexter].Doners[i] == false ) {
					//if a line is not done, add a letter
						if ( Liners[i].text == TextBuilder[CurrentItem].Liners[CurrentTexter].Liners[i] ) {
					 	 
							TextBuilder[CurrentItem].Liners[CurrentTexter].Doners[i] = true;
							// Flagging the last line ends the text and stops the looped sound.
							if ( i == TextBuilder[CurrentItem].Liners[CurrentTexter].Doners.Count - 1) {
							Trackingtong.StopLoopedInSecondary ();
							TextBuilder[CurrentItem].DoneWritting = true;
							CurrState = Staters.DoneWritting;
						}
						break;
				} else {
					// The mesh text is a prefix of the target, so its length indexes the next
					// character: "Th" against "The" appends "e".
					Liners[i].text+= TextBuilder[CurrentItem].Liners[CurrentTexter].Liners[i].Substring(Liners[i].text.Length,1);
					// Wraps to 0 after reaching Values[4], so a limit of 3 cycles 0,1,2,3,0.
					if ( Values[5].ParamValue >= Values[4].ParamValue ) { 
						Values[5].ParamValue = 0;
					} else {
						Values[5].ParamValue ++;
					}
					break;
				}
			}
		}
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue; 
		}
	}
	/// <summary>
	/// InverseLerp gives the elapsed fraction: start 10, end 12 and time 11 give 0.5. Past the end
	/// time the state becomes PaperAtPos.
	/// </summary>
	void MovingPaperM() {
		if ( Time.time > Values[0].ParamValue )
			CurrState = Staters.PaperAtPos;
		else MakePaperPosAndRotM (Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Time.time));
	}
	public void MakePaperAppearM() {
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
		CurrState = Staters.MovingPaperToPos;
	}
	
	void MakePaperPosAndRotM(float Lerper) {
		PaperObjt.transform.localPosition = Vector3.Lerp (PaperOffscreenPos, PaperOnScreenPos, Lerper);
		PaperObjt.transform.rotation = Quaternion.Lerp( Quaternion.Euler(PaperOffscreenRot), Quaternion.Euler(PaperOnScreenRot) , Lerper);
	}
}
//ND OF epilogue_text_managerScr ------------------
