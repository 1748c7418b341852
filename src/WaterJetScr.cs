/*
 * Pushes the player toward the jet's collider centre while the two touch, with a strength scaled
 * by the sprite's alpha. For fader jets, it also eases the alpha and the idle sound in and out in
 * response to MakeActive and MakeInactive. Useable limits the push to once per entry: it is set
 * after the launch and cleared only on exit. Each launch made while the player is already in rapid
 * water raises a pitch level stored on the player's Values list, so chained jets sound
 * progressively higher.
 */
using UnityEngine;
using System.Collections.Generic;
public class WaterJetScr : MonoBehaviour {
	public enum Typers{Solid,Fader};
	public enum FadeStaters{Faded,FadingIn,Full,FadingOut};

	public bool Useable;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	GameObject PlayerS;
	Explore_Movement Explorer;
	tk2dSprite Spritter;

	public int MaxPitchIncreaseTimes;
	public int CurrentPitchLevel;
	public float PitchIncreaseAmount;

	public AudioClip UseSound;
	public AudioClip IdleSound;

	public Typers WhirlType;
	public FadeStaters FadeState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag=="Player"){
			// The player and its movement script are cached on first contact.
			if(Explorer==null){
				PlayerS=Detektor.gameObject;
				Explorer=PlayerS.GetComponent<Explore_Movement>();
			}
			if(!Useable){
				LaunchThePlayerM();
				Useable=true;							
			}

		}
	}
	void OnTriggerStay(Collider Detektor){
		if(Detektor.gameObject.tag=="Player"){
			if(Explorer==null){
				PlayerS=Detektor.gameObject;
				Explorer=PlayerS.GetComponent<Explore_Movement>();
			}
			if(!Useable){
				LaunchThePlayerM();
				Useable=true;							
			}

		}
	}
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject.tag=="Player"){
			if(Useable){
				Useable=false;
			}
		}

	}
	void LaunchThePlayerM(){
		// A jet at 0.15 alpha or below does not push.
		if(Spritter.color.a>0.15f){
			SoundPlayingM();
			Explorer.InRapidWater=true;
			Vector3 MovementHolder = Vector3.zero;
			// The push points from the player's centre toward the jet's centre, with a length of
			// Values[0] times alpha.
			MovementHolder=(GetComponent<Collider>().bounds.center-PlayerS.GetComponent<Collider>().bounds.center).normalized*(Values[0].ParamValue*Spritter.color.a);
			// Positive components below 1 are snapped down to multiples of 1/Values[3]. For
			// example, with Values[3] at 4, an x of 0.6 becomes 0.5.
			float ResWater = 1/Values[3].ParamValue;
			for(int I = 0; I<Mathf.RoundToInt(Values[3].ParamValue);I++){
				if(MovementHolder.x>=0){
					if(MovementHolder.x>=ResWater*I && MovementHolder.x<ResWater*(I+1)){
						MovementHolder.x=ResWater*I;
					}
				}else{
					if(MovementHolder.x<=ResWater*I && MovementHolder.x>ResWater*(I+1)){
						MovementHolder.x=ResWater*I;
					}	
				}	
				if(MovementHolder.y>=0){
					if(MovementHolder.y>=ResWater*I && MovementHolder.y<ResWater*(I+1)){
						MovementHolder.y=ResWater*I;
					}
				}else{
					if(MovementHolder.y<=ResWater*I && MovementHolder.y>ResWater*(I+1)){
						MovementHolder.y=ResWater*I;
					}	
				}		
			}	
			// Entry 106 is written only when the player's list is long enough to hold it.
			if(Explorer.Values.Count>=107){
				Explorer.Values[106].ParamValue=Values[0].ParamValue;						
			}
			Explorer.MovementVector=MovementHolder;			
		}
	}
	void SoundPlayingM(){
		// InRapidWater is read before LaunchThePlayerM sets it, so the first jet of a run plays
		// the plain sound and resets the level to 1. Later jets raise the level up to
		// MaxPitchIncreaseTimes and play at 1 + level × PitchIncreaseAmount; for example, level 3
		// with an amount of 0.1 gives a pitch of 1.3.
		if(!Explorer.InRapidWater){
			Trackingtong.PlayOneShotOnSecondary(UseSound);
			CurrentPitchLevel=1;
			Explorer.Values[93].ParamValue=CurrentPitchLevel;
		}else{
			CurrentPitchLevel=Mathf.RoundToInt(Explorer.Values[93].ParamValue);
			if(CurrentPitchLevel<MaxPitchIncreaseTimes){
				CurrentPitchLevel+=1;				
			}
			Explorer.Values[93].ParamValue=CurrentPitchLevel;
			Trackingtong.PlayOneShotOnSecondaryPitch(UseSound,1+(Explorer.Values[93].ParamValue*PitchIncreaseAmount));
		}
	}

	/// <summary>
	/// Solid jets start fully visible with the idle loop playing, while faders start invisible and
	/// silent.
	/// </summary>
	void OnEnable(){
		Spritter=GetComponent<tk2dSprite>();
		Color ColHolder=Spritter.color;
		switch(WhirlType){
		case Typers.Solid:
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),IdleSound);
			Spritter.color=new Color(ColHolder.r,ColHolder.g,ColHolder.b,1.0f);
		break;
		case Typers.Fader:
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			Spritter.color=new Color(ColHolder.r,ColHolder.g,ColHolder.b,0f);
		break;
		}
	}
	void Update(){
		UberM();
	}
	void UberM(){
		switch(WhirlType){
		case Typers.Fader:
			FaderManagerM();
		break;
		}
	}
	void FaderManagerM(){
		switch(FadeState){
		case FadeStaters.FadingIn:
			if(MakeSpritterAlphaM(1.0f)){
				FadeState=FadeStaters.Full;
			}
		break;
		case FadeStaters.FadingOut:
			if(MakeSpritterAlphaM(0)){
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				FadeState=FadeStaters.Faded;
			}
		break;
		}
	}
	public void MakeInactive(){
		// A fade-out starts only from a visible or rising state, so repeated calls do not restart
		// anything.
		if(FadeState==FadeStaters.Full || FadeState==FadeStaters.FadingIn){
			FadeState=FadeStaters.FadingOut;
		}
	}
	public void MakeActive(){
		if(FadeState==FadeStaters.Faded || FadeState==FadeStaters.FadingOut){
			FadeState=FadeStaters.FadingIn;
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),IdleSound);
		}
	}
	bool MakeSpritterAlphaM(float TargetAlpha){
		bool ReturnissHolder = false;
		Color ColHolder = Spritter.color;
		// Alpha eases toward the target at rate Values[1] until it comes within Values[2] of it,
		// then snaps exactly onto it. The snap is what lets the equality check below report
		// completion.
		if(ColHolder.a>=(TargetAlpha+Values[2].ParamValue) || ColHolder.a<=(TargetAlpha-Values[2].ParamValue)){
			ColHolder.a=Mathf.Lerp(ColHolder.a,TargetAlpha,Values[1].ParamValue*Time.deltaTime);
		}else{
			ColHolder.a=TargetAlpha;
		}
		if(ColHolder.a==TargetAlpha){
			ReturnissHolder=true;
		}
		Spritter.color=ColHolder;
		return ReturnissHolder;
	}

}
