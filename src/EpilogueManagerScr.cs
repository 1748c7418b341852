/*
 * Drives the epilogue as a state machine polled each frame. It waits, has the text manager bring
 * in the paper and write lines, then throws the next picture after each line's pause. When the
 * text manager signals the end and every picture is out, it waits for the credits, zooms the
 * camera onto the last picture and fades to the Finale scene. SongSwitchingM runs every frame to
 * keep the music from looping, resume it where it stopped, and switch to the ending ambience late
 * in the sequence. Values[0] serves as the shared deadline that several states compare with
 * Time.time.
 */
using System.Collections.Generic;
using UnityEngine;

public class EpilogueManagerScr : MonoBehaviour {

	public enum Staters {AwaitingIniTime,AwaitingPaper,ThrowingPicture,AwaitingText,AwaitingNextPress,AwaitingCredits,FinalZoomIn,FinalFadeIn}
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Object NextSceneObjt;
	public CreditsSceneScr CreditsRiserScr;
	public EpilogueTextManagerScr TextManagerScr;
	public int PictCounter;
	public GameObject[] Pictures;
	EpiloguePictureScr[] PictureScrs;
	public GameObject CameraObjt;
	/// <summary>
	/// Values is indexed by role: 0 is the deadline, 1 a start time, 2 the initial wait, 3 the zoom
	/// duration, 4 and 5 the target and starting orthographic sizes, 6 an offset along the
	/// picture's up axis, and 7 the fade rate per second.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public MusicBoxScript MuscBox;
	Vector3 CameraPooser;
	public bool SwitchedSong;
	public AudioClip EndsAmbience;
	public Texture2D Filter;	
	public Color GuiColor;
	public Staters CurrState;
	public float TimeSampler;
	public bool PlayingOnce;


	void Start () {
		PictCounter = 0;
		PictureScrs = new EpiloguePictureScr[Pictures.Length];
		for (int Filler = 0; Filler < Pictures.Length; Filler++) {
			PictureScrs[Filler] = Pictures[Filler].GetComponent<EpiloguePictureScr>();
		}
		// Example: with Time.time at 2 and Values[2] at 3, the paper is requested once Time.time
		// passes 5.
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
		CurrState = Staters.AwaitingIniTime;
	}
	
	void Update () {
		UberM ();
	}
	void OnGUI(){
		if(CurrState == Staters.FinalFadeIn){
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
		}
	}
	void UberM () {
		SongSwitchingM();
		switch(CurrState){
			case Staters.AwaitingIniTime:
				IniWaitM();
				break;
			case Staters.AwaitingPaper:
				AwaitingPaperM();
				break;
			case Staters.ThrowingPicture:
				ThrowingPictureM();
				break;
			case Staters.AwaitingText:
				AwaitingTextM();
				break;
			case Staters.AwaitingNextPress:
				AwaitingNextPressM();
				break;
			case Staters.AwaitingCredits:
				AwaitingCreditsM();
			break;
			case Staters.FinalZoomIn:
				FinalZoomInM();
			break;
			case Staters.FinalFadeIn:
				FinalFadeInM();
			break;
		}
	}
	/// <summary>
	/// TimeSampler follows the furthest playback time. While time keeps advancing, looping is
	/// turned off on all three sources and PlayingOnce is true. When time drops below the sample,
	/// PlayingOnce is false.
	/// </summary>
	void SongSwitchingM(){
		if(MuscBox != null){
			if(MuscBox.GetComponent<AudioSource>().time >= TimeSampler){
				TimeSampler = MuscBox.GetComponent<AudioSource>().time;
				MuscBox.GetComponent<AudioSource>().loop = false;
				MuscBox.BattleSoul.loop = false;
				MuscBox.BeatSoul.loop = false;
				PlayingOnce = true;
			}else{
				PlayingOnce = false;
			}
			if(!SwitchedSong){
				// Pictures needs at least two entries, because the last and second-to-last are
				// indexed here.
				if(CurrState == Staters.AwaitingCredits || CurrState == Staters.FinalZoomIn || CurrState == Staters.FinalFadeIn || Pictures[Pictures.Length-1].activeInHierarchy){
					// Once the music stops late in the sequence, the first pass mutes the scene
					// type. A later pass, after the volume falls below 0.01, starts the ending
					// ambience and sets SwitchedSong so this runs only once.
					if(!MuscBox.GetComponent<AudioSource>().isPlaying){
						if(MuscBox.SceneType != MusicBoxScript.SceneTypes.Muted){
							Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
						}else if(MuscBox.GetComponent<AudioSource>().volume < 0.01f){
							if(EndsAmbience != null){
								Trackingtong.MakeTotalMusicBoxPlay(EndsAmbience,true,true,true);
							}
							Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal,0.0f);
							SwitchedSong = true;
						}
					}
				}else{
					// Earlier in the sequence, stopped music is restarted on all three sources at
					// the sampled time, resuming where it left off rather than from the start.
					if(!MuscBox.GetComponent<AudioSource>().isPlaying && PlayingOnce && !Pictures[Pictures.Length-2].activeInHierarchy){
						MuscBox.GetComponent<AudioSource>().Play();
						MuscBox.GetComponent<AudioSource>().time = TimeSampler;
						MuscBox.BattleSoul.Play();
						MuscBox.BattleSoul.time = TimeSampler;
						MuscBox.BeatSoul.Play();
						MuscBox.BeatSoul.time = TimeSampler;
					}
				}
			}
		}
	}
	void FinalFadeInM(){
		Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
		if(GuiColor.a >= 1.0f){
			Application.LoadLevel("Finale");
		}else{
			// Example: with Values[7] at 0.5, the overlay goes from clear to opaque in about 2
			// seconds, and then Finale loads.
			GuiColor.a += Values[7].ParamValue*Time.deltaTime;
		}
	}
	void FinalZoomInM () {
		if(Time.time > Values[0].ParamValue){
			CurrState = Staters.FinalFadeIn;
		}else{
			// Example: with a start of 10 and a deadline of 14, Lerper is 0.5 at time 12. The
			// camera is then halfway to the picture's x and y, keeps its own z, and is halfway
			// between the two sizes.
			float Lerper = Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Time.time);
			Transform Target = Pictures[Pictures.Length-1].transform;
			CameraObjt.transform.position = Vector3.Lerp(CameraPooser,new Vector3(Target.position.x,Target.position.y,CameraPooser.z) + Target.up*Values[6].ParamValue,Lerper);
			CameraObjt.transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero),Target.rotation,Lerper);
			CameraObjt.GetComponent<Camera>().orthographicSize = Mathf.Lerp(Values[5].ParamValue,Values[4].ParamValue,Lerper);
		}
	}
	void AwaitingCreditsM(){
		if(CreditsRiserScr.CurrState == CreditsSceneScr.States.Done){
				Trackingtong.StopLoopedInSecondary();
				MakeFinalZoomInM ();
		}
	}
	void AwaitingNextPressM () {
		if(Time.time > Values[0].ParamValue){
			bool ClaveFloat = false;
			// Calling EnableNextPictM first means it always activates the next inactive picture.
			// The credits state is chosen only when no picture was left and ClaveFloat is set. If
			// no picture was left but ClaveFloat is false, PictCounter still points at a picture
			// already in place, so ThrowingPicture passes straight on.
			if(TextManagerScr.NextPictureMakerM(ref ClaveFloat)){
				if(EnableNextPictM() && ClaveFloat){
					Trackingtong.StopLoopedInSecondary();
					CurrState = Staters.AwaitingCredits;
				}else{
					CurrState = Staters.ThrowingPicture;
				}
			}else{
				CurrState = Staters.AwaitingText;
			}
		}
	}
	/// <summary>
	/// Captures the camera's current position and size as the zoom's start, and sets a deadline of
	/// now plus Values[3].
	/// </summary>
	void MakeFinalZoomInM () {
		CameraPooser = CameraObjt.transform.position;
		Values[5].ParamValue = CameraObjt.GetComponent<Camera>().orthographicSize;
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		CurrState = Staters.FinalZoomIn;
	}
	void AwaitingTextM(){
		if(TextManagerScr.CurrState == EpilogueTextManagerScr.Staters.DoneWritting){
			// The pause comes from the EpilogueTextBuilderInsideScr at the text manager's current
			// item and line indexes.
			Values[0].ParamValue = Time.time + TextManagerScr.TextBuilder[TextManagerScr.CurrentItem].Liners[TextManagerScr.CurrentTexter].AfterDialogTime;
			CurrState = Staters.AwaitingNextPress;
		}
	}
	void ThrowingPictureM(){
	if(PictureScrs[PictCounter].AtPos){
			CurrState = Staters.AwaitingText;
		}
	}
	void AwaitingPaperM(){
		if(TextManagerScr.CurrState == EpilogueTextManagerScr.Staters.PaperAtPos){
			TextManagerScr.StartMeM();
			CurrState = Staters.AwaitingText;
		}
	}
	/// <summary>
	/// Activates the first inactive picture, which runs that picture's Start and begins its throw.
	/// The method returns true only when all pictures were already active.
	/// </summary>
	bool EnableNextPictM(){
		bool Clave = true;
		for (int i = 0; i < Pictures.Length; i++) {
			if(!Pictures[i].activeInHierarchy){
				Clave = false;
				PictCounter = i;
				Pictures[i].SetActive(true);
				Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
				break;
			}
		}
		return(Clave);
	}
	void IniWaitM () {
		if(Time.time > Values[0].ParamValue){
			if(MuscBox != null){
				MuscBox.GetComponent<AudioSource>().loop = false;
				MuscBox.BattleSoul.loop = false;
				MuscBox.BeatSoul.loop = false;
			}
			TextManagerScr.MakePaperAppearM();
			CurrState = Staters.AwaitingPaper;
		}
	}
}
