/*
 * Runs a kidnap sequence when the player lingers in this trigger while Mr Handy is inactive or his
 * candle is out. It first waits for the player and Handy references to resolve. After a grace
 * period the player is set to Interacting, and ghosts are placed around them once they land. When
 * every ghost is close, a full-screen overlay fades in and the player is held at KidnapPos. The
 * player is then teleported there, set to FacePlanting, and the overlay fades out. Separately, it
 * plays the eureka sound once when all listed chests are OpenIdle.
 */
using UnityEngine;

public class DarkDoorsMazeHandyRemover : MonoBehaviour {
	GameObject PlayerS, HandyMan;
	Explore_Movement Explorer;
	MrHandyCharacterScript HandyScr;

	public float GraceTime = 3;
	public bool CanKidnap;
	/// <summary>
	/// The timer slots share indices: [0] is a deadline, [1] a start time and [2] the current time.
	/// [3] is the hold length, [4] the ghost distance, [5]–[8] the ghost offsets and [9] the fade
	/// rate per second.
	/// </summary>
	public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();
	public System.Collections.Generic.List<AudioClipsBuilder> Sounds = new System.Collections.Generic.List<AudioClipsBuilder>();
	public GameObject[] KidnapGhosts;
	public Vector2 KidnapPos;
	public System.Collections.Generic.List<NeoChestScr> Chests = new System.Collections.Generic.List<NeoChestScr>();

	public Texture2D Filtert;
	public Color Colort;
	public Staters CurrState;
	public EurekaStates EurekaState;
	public enum Staters {FindingPlayer, FindingHandy, Useable, AwaitingLanding, AwaitingGhost, FadingIn, FadeHolding, FadingOut, GivingGrace}
	public enum EurekaStates {StandingBy, Spent}

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Grace starts only from Useable, so repeated Stay calls during GivingGrace do not push the
	/// deadline back.
	/// </summary>
	void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject == PlayerS) {
			if (CurrState == Staters.Useable && CanKidnap) {
				GiveGraceM();
			}
		}
	}

	void OnTriggerExit(Collider Detektor) {
		if (Detektor.gameObject == PlayerS && CurrState == Staters.GivingGrace) {
			CurrState = Staters.Useable;
		}
	}

	void Start() {
		CurrState = Staters.FindingPlayer;
		EurekaState = EurekaStates.StandingBy;
		// With no chests the eureka is marked Spent. Otherwise the all-open check would pass on an
		// empty list and play at once.
		if (Chests.Count > 0) {
			for (int h = 0; h < Chests.Count; h++) {
				if (Chests[h] != null) {
					int States = PlayerPrefs.GetInt(Chests[h].ChestUsePref);
				}
			}
		}
		else {
			EurekaState = EurekaStates.Spent;
		}
	}

	void Update () {
		UberM();
	}
	
	void OnGUI() {
		if (CurrState == Staters.FadingIn || CurrState == Staters.FadeHolding || CurrState == Staters.FadingOut) {
			GUI.color = Colort;
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), Filtert);
		}
	}

	/// <summary>
	/// GivingGrace runs UseableM first, so GraceGivingM reads a CanKidnap value refreshed this
	/// frame.
	/// </summary>
	void UberM() {
		switch (CurrState) {
		case (Staters.FindingPlayer):
			FindingPlayerM();
			break;
		case (Staters.FindingHandy):
			FindingHandyM();
			break;
		case (Staters.Useable):
			UseableM();
			break;
		case (Staters.GivingGrace):
			UseableM();
			GraceGivingM();
			break;
		case (Staters.AwaitingLanding):
			AwaitingLandingM();
			break;
		case (Staters.AwaitingGhost):
			AwaitingGhostsM();
			break;
		case (Staters.FadingIn):
			FadingInM();
			break;
		case (Staters.FadeHolding):
			FadeHoldingM();
			break;
		case (Staters.FadingOut):
			FadingOutM();
			break;
		}
		EurekaSoundingM();
	}

	/// <summary>
	/// Null entries are skipped, so they count as open. Setting h to Count ends the loop at the
	/// first closed chest.
	/// </summary>
	void EurekaSoundingM() {
		switch (EurekaState) {
		case (EurekaStates.StandingBy):
			bool AllActivated = true;
			for (int h = 0; h < Chests.Count; h++) {
				if (Chests[h] != null) {
					if (Chests[h].CurrState != NeoChestScr.Staters.OpenIdle) {
						AllActivated = false;
						h = Chests.Count;
					}
				}
			}
			if (AllActivated) {
				Trackingtong.PlayEureka();
				EurekaState = EurekaStates.Spent;
			}
			break;
		}
	}

	/// <summary>
	/// Example: entering at t=10 with GraceTime 3 gives a deadline of 13. The kidnap fires on the
	/// first frame after 13 in which the player is Exploring. If CanKidnap turns false first, the
	/// state returns to Useable.
	/// </summary>
	void GraceGivingM() {
		Values[2].ParamValue = Time.time;
		if (CanKidnap) {
			if (Values[2].ParamValue > Values[0].ParamValue && Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
				MakeKidnapM();
			}
		}
		else {
			CurrState = Staters.Useable;
		}
	}

	/// <summary>
	/// Fade speed is per second. With Values[9] at 2, a full fade takes 0.5 s.
	/// </summary>
	void FadingOutM() {
		if (Colort.a > 0f) {
			Colort.a -= Values[9].ParamValue * Time.deltaTime;
		}
		else {
			Trackingtong.MakeFollowPlayer();
			CurrState = Staters.Useable;
		}
	}

	/// <summary>
	/// The player is pinned to KidnapPos every frame, keeping z, until the hold deadline passes.
	/// Only then are the ghosts hidden and the FacePlanting state set.
	/// </summary>
	void FadeHoldingM() {
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue) {
			Trackingtong.MakeFollowPlayer();
			for (int h = 0; h < KidnapGhosts.Length; h++) {
				KidnapGhosts[h].SetActive(false);
			}
			CanKidnap = false;
			PlayerS.transform.position = new Vector3(KidnapPos.x, KidnapPos.y,
			                                         PlayerS.transform.position.z);
			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
			CurrState = Staters.FadingOut;
		}
		else {
			PlayerS.transform.position = new Vector3(KidnapPos.x, KidnapPos.y,
			                                         PlayerS.transform.position.z);
		}
	}

	/// <summary>
	/// Reaching full opacity sets the hold deadline to now + Values[3].
	/// </summary>
	void FadingInM() {
		if (Colort.a < 1f) {
			Colort.a += Values[9].ParamValue * Time.deltaTime;
		}
		else {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CurrState = Staters.FadeHolding;
		}
	}

	/// <summary>
	/// Any ghost farther than Values[4] from the player ends the check early. With no ghosts the
	/// fade starts at once. The alpha is reset so the fade begins transparent.
	/// </summary>
	void AwaitingGhostsM() {
		bool Fordible = true;
		Vector3 Poser = PlayerS.transform.position;
		Vector3 Poers = Vector3.zero;
		for (int h = 0; h < KidnapGhosts.Length; h++) {
			Poers = KidnapGhosts[h].transform.position;
			if (Vector3.Distance(Poser, Poers) > Values[4].ParamValue) {
				Fordible = false;
				h = KidnapGhosts.Length;
			}
		}
		if (Fordible) {
			Colort.a = 0f;
			CurrState = Staters.FadingIn;
		}
	}

	/// <summary>
	/// Each offset picks a side with a 50% coin flip, 5000 of the values 0–9999. Example:
	/// Values[5]=3 and Values[6]=0.5 give an x offset in [2.5, 3.5] or [-3.5, -2.5]. z is staggered
	/// by 0.002 per ghost.
	/// </summary>
	void AwaitingLandingM() {
		if (Explorer.GroundBelow) {
			for (int h = 0; h < KidnapGhosts.Length; h++) {
				KidnapGhosts[h].transform.position = PlayerS.transform.position 
					+ new Vector3(Values[5].ParamValue * (Random.Range(0, 10000) < 5000 ? 1f : -1f) + 
					              Random.Range(-Values[6].ParamValue, Values[6].ParamValue), 
					              Values[7].ParamValue * (Random.Range(0, 10000) < 5000 ? 1f : -1f) + 
					              Random.Range(-Values[8].ParamValue, Values[8].ParamValue), -0.002f * h);
				KidnapGhosts[h].SetActive(true);
			}
			CurrState = Staters.AwaitingGhost;
		}
	}
	
	void GiveGraceM() {
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + GraceTime;
		CurrState = Staters.GivingGrace;
	}

	void MakeKidnapM() {
		Trackingtong.MakeFollowOther(PlayerS);
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		CurrState = Staters.AwaitingLanding;
	}

	/// <summary>
	/// Kidnapping is allowed when Handy is inactive in the hierarchy or his CandleLifeTime has run
	/// down to 0 or below.
	/// </summary>
	void UseableM () {
		if (!HandyMan.activeInHierarchy) {
			CanKidnap = true;
		}
		else {
			if (HandyScr.CandleLifeTime > 0) {
				CanKidnap = false;
			}
			else {
				CanKidnap = true;
			}
		}
	}
	
	/// <summary>
	/// One lookup per frame: the Handy object, then its script, then the switch to Useable.
	/// </summary>
	void FindingHandyM() {
		if (HandyScr == null) {
			if (HandyMan == null) {
				HandyMan = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy;
			}
			else {
				HandyScr = HandyMan.GetComponent<MrHandyCharacterScript>();
			}
		}
		else {
			CurrState = Staters.Useable;
		}
	}
	
	void FindingPlayerM() {
		if (Explorer == null) {
			if (PlayerS == null) {
				PlayerS = Trackingtong.PlayerFindingMethod3();
			}
			else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else {
			CurrState = Staters.FindingHandy;
		}
	}
}
