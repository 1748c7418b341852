/*
 * Fades a sound source toward a target volume while the player stands within this collider's
 * bounds, moving the source onto the player. Volume limits come from the saved MusicVolume and
 * SFXVolume, each scaled by 0.1, once an object tagged MusicBox exists. Until then the state is
 * FailCatching and the lookup is retried. The music-driven types derive their target from the
 * music box's current volume.
 */
using UnityEngine;

public class Area3dRelativeVolScr : MonoBehaviour {
	public enum Staters{Inactive, Active, FailCatching}
	public Staters CurrState;
	public enum Typers{MusicMaker, NormalMaker,MusicInverser}
	public Typers TyperOf;
	private Transform PlayerS;
	public GameObject SourceObjt;
	private AudioSource Audiert;
	private MusicBoxScript MuscBoxer;
	private float MaxMuscVol;
	private float MaxSfxVol;
	public float TargetVol;
	public float LerpSpeed;
	public bool UsesMult;
	[Range (0,1)]
	public float Multer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){		
		Audiert = SourceObjt.GetComponent <AudioSource> ();
		Audiert.volume = 0;
		if (GameObject.FindWithTag ("MusicBox")) {
			NormalBootM ();
		} else {
			FailBootM ();
		}
	}

	void FailBootM(){
		CurrState = Staters.FailCatching;
	}
	void NormalBootM(){
		MuscBoxer = GameObject.FindWithTag ("MusicBox").GetComponent <MusicBoxScript> ();
		MaxMuscVol = 0.1f * PlayerPrefs.GetFloat ("MusicVolume");
		// When UsesMult is set, Multer (0..1) lowers this source further.
		MaxSfxVol = 0.1f *PlayerPrefs.GetFloat ("SFXVolume") * (UsesMult? Multer : 1);
		CurrState = Staters.Inactive;
	}

	void Update () {
		UberM ();
	}

	void UberM(){
		StateSetterM ();
		switch (CurrState) {
		case Staters.FailCatching:
			FailCatchingM ();
			break;
		case Staters.Inactive:
			InactiveM ();
			break;
		case	Staters.Active:
			ActiveM ();
			break;
		}
		VolSetterM ();
	}

	void FailCatchingM(){
		if (GameObject.FindWithTag ("MusicBox")) {
			NormalBootM ();
		}
	}

	void VolSetterM(){	
		// The volume approaches the target by a fraction each frame: LerpSpeed 2 at 60 frames per
		// second closes about 3.3 percent of the gap per frame.
		Audiert.volume =  Mathf.Lerp (Audiert.volume, TargetVol, LerpSpeed * Time.deltaTime);
	}

	void StateSetterM(){
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3 ().transform;
		} else if (CurrState != Staters.FailCatching) {
			if (Trackingtong.IfObjectInBounds (false, PlayerS.position, GetComponent <Collider> ().bounds.min.x, GetComponent <Collider> ().bounds.max.x, GetComponent <Collider> ().bounds.min.y, GetComponent <Collider> ().bounds.max.y, GetComponent <Collider> ().bounds.min.z, GetComponent <Collider> ().bounds.max.z)) {
				CurrState = Staters.Active;
			} else {
				CurrState = Staters.Inactive;
			}
		}
	}

	void InactiveM (){
		TargetVol = 0;
	}

	void ActiveM(){
		SourceObjt.transform.position = PlayerS.position;
		switch (TyperOf) {
		case Typers.MusicMaker:
			// While the music box is in its Starting scene type, the previous target is kept.
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				// The target tracks the music's share of its maximum: with MaxMuscVol 0.08 and
				// music at 0.04, the target is half of MaxSfxVol. MusicInverser gives the opposite
				// share.
				TargetVol =  Mathf.Lerp (0, MaxSfxVol, Mathf.InverseLerp(0, MaxMuscVol, MuscBoxer.GetComponent <AudioSource> ().volume));
			}
			break;
		case Typers.NormalMaker:
			TargetVol = MaxSfxVol;
			break;
		case Typers.MusicInverser:
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				TargetVol =  Mathf.Lerp (0, MaxSfxVol, Mathf.InverseLerp( MaxMuscVol, 0, MuscBoxer.GetComponent <AudioSource> ().volume));
			}
			break;
		}
	}
}
