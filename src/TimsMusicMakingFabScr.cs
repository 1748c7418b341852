/*
 * Cross-fades two music sources, one per character, in place of the shared music box. It follows
 * the player each frame. On boot it waits for the music box and the talk condition, saves the
 * box's scene type, sets the box to Muted, and raises its own volume factor VolLerper as the box's
 * volume falls. A state machine chosen by MusicMode then blends TimSource and TimboltSource toward
 * whichever personality TimsScr reports. When a dialogue condition or EndItM/EndMeM ends it, the
 * saved scene type is restored and this volume fades out as the box comes back, after which the
 * component disables itself.
 */
using UnityEngine;

public class TimsMusicMakingFabScr : MonoBehaviour {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Transform PlayerS;
	public TheTimsAnimsScr TimsScr;
	public bool EvenIfMuted;
	public MusicBoxScript MuscBoxer;
	public MusicBoxScript.SceneTypes SceneHolder;
	public AudioSource TimSource;
	public AudioSource TimboltSource;
	public float MaxVoler;
	public float VolLerper;
	public float LerpSpeed;
	[Range(0, 1)]
	public float TimVolerLerp;
	[Range(0, 1)]
	public float TimboltVolerLerp;
	/// <summary>
	/// Dialogue index after which the Mutes modes end the sequence; it is set in BootItM.
	/// </summary>
	int EndDialogNumber;
	public int SoundUntilDialogNumber;
	public bool Unparenter;

	public enum FunctTypes{
		Ambient,
		JustConvo
	}
	public FunctTypes UseType;

	public enum Staters{
		Booting,
		IniFading,
		TimsTalking,
		AfterHolding,
		FinalLeaving,
		TempFadingIn,
		TempFadingOut
	}
	public Staters CurrState;

	public enum MusicStates{
		TimOver,
		TimboltOver,
		TimToTimbolt,
		TimboltToTim,
		None
	}
	public MusicStates MusicState;

	public enum MusicWorkModes{
		KeepsOnPlaying,
		MutesAfterNumber,
		MutesAfterTims,
		SoundsOnlyWithTims,
		NoMusic
	}
	public MusicWorkModes MusicMode;


	void OnEnable(){
		VolLerper = 0;

		if(PlayerS == null){
			// MaxVoler is derived only when PlayerS is unassigned; otherwise the inspector value
			// is kept. A saved volume of 1 gives 0.1.
			MaxVoler = 0.1F * PlayerPrefs.GetFloat("MusicVolume");
			PlayerS = Trackingtong.PlayerFindingMethod3().transform;
		}
		if(Unparenter){
			// Once detached, its position comes only from the copy of the player's position in
			// UberM.
			transform.parent = null;
		}
		CurrState = Staters.Booting;
	}

	void Update () {
		UberM();
	}

	void UberM(){
		if(transform.position != PlayerS.position){
			transform.position = PlayerS.position;
		}

		ModeMethodsUseM();
	}

	/// <summary>
	/// In NoMusic mode no state method runs, so the component stays in Booting.
	/// </summary>
	void ModeMethodsUseM(){
		switch(MusicMode){
		case MusicWorkModes.KeepsOnPlaying:
			KeepsOnPlayingUberM();
			break;
		case MusicWorkModes.MutesAfterTims:
			MutesAfterUberM();
			break;
		case MusicWorkModes.MutesAfterNumber:
			MutesAfterUberM();
			break;
		case MusicWorkModes.SoundsOnlyWithTims:
			SoundsOnlyWithTimsM();
			break;
		case MusicWorkModes.NoMusic:
			break;
		}
	}

	void NoMusicM(){
		switch(CurrState){
		case Staters.Booting:
			DoneTalkAfterNumberM();
			break;
		case Staters.FinalLeaving:
			FinalFadingM();
			break;
		}
	}

	/// <summary>
	/// Follows the same path as KeepsOnPlaying, except that JustTimsMusicControlM drives the blend
	/// in every state after booting.
	/// </summary>
	void SoundsOnlyWithTimsM(){
		switch(CurrState){
		case Staters.Booting:
			BootingM();
			break;
		case Staters.IniFading:
			IniFadingM();
			JustTimsMusicControlM();
			break;
		case Staters.TimsTalking:
			TimTalkingM();
			JustTimsMusicControlM();
			break;
		case Staters.AfterHolding:
			JustTimsMusicControlM();
			break;
		case Staters.FinalLeaving:
			FinalFadingM();
			JustTimsMusicControlM();
			break;
		}
	}

	/// <summary>
	/// Used by both Mutes modes. In TimsTalking the end comes from the dialogue index check in
	/// DoneTalkAfterNumberM. Ambient use goes from IniFading to AfterHolding, where no end check
	/// runs.
	/// </summary>
	void MutesAfterUberM(){
		switch(CurrState){
		case Staters.Booting:
			BootingM();
			break;
		case Staters.IniFading:
			IniFadingM();
			MusicControlM();
			break;
		case Staters.TimsTalking:
			DoneTalkAfterNumberM();
			MusicControlM();
			break;
		case Staters.AfterHolding:
			MusicControlM();
			break;
		case Staters.FinalLeaving:
			FinalFadingM();
			MusicControlM();
			break;
		}
	}

	/// <summary>
	/// Restoring SceneHolder hands music back to the box, and FinalLeaving fades this component
	/// out.
	/// </summary>
	public void EndItM(){
		Trackingtong.MakeSceneTypeM(SceneHolder);
		CurrState = Staters.FinalLeaving;
	}

	void DoneTalkAfterNumberM(){
		// The Timber state ends the sequence at once. Otherwise, either dialogue passing
		// EndDialogNumber ends it.
		if(TimsScr.CurrOverState == TheTimsAnimsScr.OverStaters.NonTalkingIdle){
			Trackingtong.MakeSceneTypeM(SceneHolder);
			CurrState = Staters.FinalLeaving;
		}else{
			if(CheckDialoggersForNumberM(TimsScr.Dialogger) || CheckDialoggersForNumberM(TimsScr.Dialogger2)){
				Trackingtong.MakeSceneTypeM(SceneHolder);
				CurrState = Staters.FinalLeaving;
			}
		}
	}


	bool CheckDialoggersForNumberM(DialogScript Checker){
		bool BoolCheck = false;
		if(Checker != null && Checker.enabled){
			// The check is strictly greater: with EndDialogNumber 3, the end comes when
			// CurrentDialog reaches 4.
			if(Checker.CurrentDialog > EndDialogNumber){
				BoolCheck = true;
			}
		}
		return BoolCheck;
	}

	/// <summary>
	/// Uses exact, case-sensitive string matches against every entry; an empty array gives false.
	/// </summary>
	bool NamerCheckerM(string[] NamesArr, string CurrName){
		bool BoolCheck = false;
		if(NamesArr.Length > 0){
			for(int i=0; i<NamesArr.Length; i++){
				if(NamesArr[i] == CurrName){
					BoolCheck = true;
				}
			}
		}
		return BoolCheck;
	}

	void KeepsOnPlayingUberM(){
		switch(CurrState){
		case Staters.Booting:
			BootingM();
			break;
		case Staters.IniFading:
			IniFadingM();
			MusicControlM();
			break;
		case Staters.TimsTalking:
			TimTalkingM();
			MusicControlM();
			break;
		case Staters.AfterHolding:
			MusicControlM();
			break;
		case Staters.FinalLeaving:
			FinalFadingM();
			MusicControlM();
			break;
		}
	}

	void FinalFadingM(){
		// Mirrors the box's MuscVol as it climbs back. With MaxVoler 0.1 and the box at 0.025,
		// InverseLerp gives 0.75 and VolLerper becomes 0.75. Once the box is within 0.025 of
		// MaxVoler, this volume goes to zero and the component disables itself.
		if(MuscBoxer.MuscVol < MaxVoler - 0.025F){
			VolLerper = Mathf.InverseLerp(MaxVoler, 0.0F, MuscBoxer.MuscVol);
			if(MuscBoxer.DualSoul != null){
				// Keeps DualSoul matched to the box's own AudioSource in volume and playback
				// position.
				MuscBoxer.DualSoul.volume = MuscBoxer.GetComponent<AudioSource>().volume;
				MuscBoxer.DualSoul.timeSamples = MuscBoxer.GetComponent<AudioSource>().timeSamples;
			}
		}else{
			VolLerper = 0.0F;
			enabled = false;
		}
	}

	public void EndMeM(){
		Trackingtong.MakeSceneTypeM(SceneHolder);
		if(MuscBoxer.DualSoul != null){
			MuscBoxer.DualSoul.timeSamples = MuscBoxer.GetComponent<AudioSource>().timeSamples;
		}
		CurrState = Staters.FinalLeaving;
	}

	void TimTalkingM(){
		if(TimsScr.CurrOverState == TheTimsAnimsScr.OverStaters.NonTalkingIdle){
			Trackingtong.MakeSceneTypeM(SceneHolder);
			CurrState = Staters.FinalLeaving;
		}
	}

	void IniFadingM(){
		if(VolLerper < 0.975F){
			// VolLerper is one minus the box's volume as a fraction of MaxVoler: a box at 0.05 of
			// 0.1 gives 0.5. From 0.975 it snaps to 1 and moves on according to UseType.
			VolLerper = Mathf.InverseLerp(MaxVoler, 0.0F, MuscBoxer.GetComponent<AudioSource>().volume);
			if(MuscBoxer.DualSoul != null){
				MuscBoxer.DualSoul.volume = MuscBoxer.GetComponent<AudioSource>().volume;
			}
		}else{
			VolLerper = 1.0F;
			switch(UseType){
			case FunctTypes.Ambient:
				CurrState = Staters.AfterHolding;
				break;
			case FunctTypes.JustConvo:
				CurrState = Staters.TimsTalking;
				break;
			}
		}
	}

	void MusicControlM(){
		MusicStateMakingM();
		VolLerpersM();
		MusicVolSettingM();
	}

	void JustTimsMusicControlM(){
		JustTimsMusicStateMakingM();
		VolLerpersM();
		MusicVolSettingM();
	}

	/// <summary>
	/// Both sources are kept playing, and the blend changes only their volumes. Each volume is
	/// MaxVoler times the track weight times VolLerper, so 0.1 × 0.6 × 1 gives 0.06.
	/// </summary>
	void MusicVolSettingM(){
		if(!TimSource.isPlaying){
			TimSource.Play();
		}
		if(!TimboltSource.isPlaying){
			TimboltSource.Play();
		}
		TimSource.volume = MaxVoler * TimVolerLerp * VolLerper;
		TimboltSource.volume = MaxVoler * TimboltVolerLerp * VolLerper;
	}
	void VolLerpersM(){
		switch(MusicState){
		case MusicStates.TimOver:
			TimVolerLerp = 1;
			TimboltVolerLerp = 0;
			break;
		case MusicStates.TimboltOver:
			TimVolerLerp = 0;
			TimboltVolerLerp = 1;
			break;
		case MusicStates.TimToTimbolt:
			// Each frame TimVolerLerp loses LerpSpeed×deltaTime of its value, so 5 × 0.02 removes
			// 10%. The Timbolt weight takes the complement, so the two sum to 1. At or below 0.025
			// the state snaps to TimboltOver, which sets exact weights of 0 and 1.
			if(TimVolerLerp > 0.025F){
				TimVolerLerp = Mathf.Lerp(TimVolerLerp, 0, LerpSpeed * Time.deltaTime);
				TimboltVolerLerp = 1 - TimVolerLerp;
			}else{
				MusicState = MusicStates.TimboltOver;
			}
			break;
		case MusicStates.TimboltToTim:
			if(TimboltVolerLerp > 0.025F){
				TimboltVolerLerp = Mathf.Lerp(TimboltVolerLerp, 0, LerpSpeed * Time.deltaTime);
				TimVolerLerp = 1 - TimboltVolerLerp;
			}else{
				MusicState = MusicStates.TimOver;
			}
			break;
		// Fades both weights on their own and stops once each is at or below 0.025, so neither
		// reaches exactly zero.
		case MusicStates.None:
			if(TimboltVolerLerp > 0.025F){
				TimboltVolerLerp = Mathf.Lerp(TimboltVolerLerp, 0, LerpSpeed * Time.deltaTime);
			}
			if(TimVolerLerp > 0.025F){
				TimVolerLerp = Mathf.Lerp(TimVolerLerp, 0, LerpSpeed * Time.deltaTime);
			}
			break;
		}
	}

	void MusicStateMakingM(){
		// Starts a crossfade only when the music is neither at the target nor already heading to
		// it, so a running fade is not restarted. Other personality values leave MusicState
		// unchanged.
		switch(TimsScr.AtCurrOver){
		case TheTimsAnimsScr.Personalities.TimOver:
			if(MusicState != MusicStates.TimOver && MusicState != MusicStates.TimboltToTim){
				MusicState = MusicStates.TimboltToTim;
			}
			break;
		case TheTimsAnimsScr.Personalities.TimboldtOver:
			if(MusicState != MusicStates.TimboltOver && MusicState != MusicStates.TimToTimbolt){
				MusicState = MusicStates.TimToTimbolt;
			}
			break;
		}
	}

	void JustTimsMusicStateMakingM(){
		bool TimOrTimboltTalkings = false;
		if(TimsScr.Dialogger.enabled){
			if(NamerCheckerM(TimsScr.TimNames, TimsScr.Dialogger.Dialogs[TimsScr.Dialogger.CurrentDialog].Name) || NamerCheckerM(TimsScr.TimboldtNames, TimsScr.Dialogger.Dialogs[TimsScr.Dialogger.CurrentDialog].Name)){
				TimOrTimboltTalkings = true;
			}
		}
		if(TimsScr.Dialogger2.enabled){
			if(NamerCheckerM(TimsScr.TimNames, TimsScr.Dialogger2.Dialogs[TimsScr.Dialogger2.CurrentDialog].Name) || NamerCheckerM(TimsScr.TimboldtNames, TimsScr.Dialogger2.Dialogs[TimsScr.Dialogger2.CurrentDialog].Name)){
				TimOrTimboltTalkings = true;
			}
		}
		if(!TimOrTimboltTalkings){
			if(MusicState != MusicStates.None){
				MusicState = MusicStates.None;
			}
		}else{
			switch(TimsScr.AtCurrOver){
			case TheTimsAnimsScr.Personalities.TimOver:
				if(MusicState != MusicStates.TimOver && MusicState != MusicStates.TimboltToTim){
					MusicState = MusicStates.TimboltToTim;
				}
				break;
			case TheTimsAnimsScr.Personalities.TimboldtOver:
				if(MusicState != MusicStates.TimboltOver && MusicState != MusicStates.TimToTimbolt){
					MusicState = MusicStates.TimToTimbolt;
				}
				break;
			}
		}
	}

	void BootingM(){
		if(MuscBoxer == null){
			MuscBoxer = Trackingtong.MusicBoxFinder();
		}else{
			// Boots when the box is neither Muted nor Starting and TimsScr.TalkedOnce is set, or
			// when the box is Muted and EvenIfMuted is set. Finding MuscBoxer takes one frame
			// before this check runs.
			if(MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Muted && MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting && TimsScr.TalkedOnce){
				BootItM();
			}else{
				if(MuscBoxer.SceneType == MusicBoxScript.SceneTypes.Muted && EvenIfMuted){
					BootItM();
				}
			}
		}
	}

	void BootItM(){
		// Begins with the current personality's track at full weight, so no crossfade plays on
		// entry.
		switch(TimsScr.AtCurrOver){
		case TheTimsAnimsScr.Personalities.TimOver:
			TimVolerLerp = 1;
			TimboltVolerLerp = 0;
			break;
		case TheTimsAnimsScr.Personalities.TimboldtOver:
			TimVolerLerp = 0;
			TimboltVolerLerp = 1;
			break;
		}

		switch(MusicMode){
		case MusicWorkModes.MutesAfterTims:
			// EndDialogNumber becomes the last index spoken by either character, and a match in
			// Dialogger2 overrides one in Dialogger. With their lines at 2 and 5 it is 5, so the
			// music ends from index 6.
			EndDialogNumber = 0;
			CheckAfterTimsDialoggerM(TimsScr.Dialogger);
			CheckAfterTimsDialoggerM(TimsScr.Dialogger2);
			break;
		case MusicWorkModes.MutesAfterNumber:
			EndDialogNumber = SoundUntilDialogNumber;
			break;
		case MusicWorkModes.NoMusic:
			EndDialogNumber = 0;
			break;
		}
		// The scene type is saved before muting so that the end paths can restore it through
		// MakeSceneTypeM.
		SceneHolder = MuscBoxer.SceneType;
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		CurrState = Staters.IniFading;
	}

	bool CheckAfterTimsDialoggerM(DialogScript Checker){
		bool BoolCheck = false;
		if(Checker != null && Checker.enabled){
			for(int a=0; a < Checker.Dialogs.Count; a++){
				if(NamerCheckerM(TimsScr.TimNames, Checker.Dialogs[a].Name) || NamerCheckerM(TimsScr.TimboldtNames, Checker.Dialogs[a].Name)){
					EndDialogNumber = a;
				}
			}
		}
		return BoolCheck;
	}
}
