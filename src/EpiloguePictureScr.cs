/*
 * Throws one epilogue photo onto the table in two timed phases. It first slides and turns in from
 * a random off-screen spot to a random landing spot near CorePosition over AriveTime. It then
 * stays in place and finishes turning to a random final angle over SettingTime. The AtPos flag is
 * set at the end, and the epilogue manager polls it to move on.
 */
using UnityEngine;

public class EpiloguePictureScr : MonoBehaviour {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public enum Staters {Arriving,AtPos}
	public bool AtPos;
	public float AriveTime;
	public float SettingTime;
	float MaxTimeHolder;
	float StartTimeHolder;
	public Vector3 CorePosition;
	public float OffsetX;
	public float OffsetY;
	public float OffScreenOffsetX;
	public float OffScreenMinOffsetY;
	public float OffScreenMaxOffsetY;
	public Vector3 OffScreenPos;
	public Vector3 ArrivePos;
	public float MinFinalRot;
	public float MaxFinalRot;
	public float MinRotOffset;
	public float MaxRotOffset;
	[Range(0,1)]
	public float SettingRottFract;
	public Vector3 OffScreenRot;
	public Vector3 ArriveRott;
	public Vector3 SettedRot;
	public Staters CurrState;

	void Start () {
		AtPos = false;
		ArrivePos = CorePosition + new Vector3(Random.Range(-OffsetX,OffsetX),Random.Range(-OffsetY,OffsetY),0);
		OffScreenPos = ArrivePos + new Vector3(Random.Range(-OffScreenOffsetX,OffScreenOffsetX),Random.Range(OffScreenMinOffsetY,OffScreenMaxOffsetY),0);
		SettedRot = new Vector3(0,0,Random.Range(MinFinalRot,MaxFinalRot));
		float RandomoffsetPreFix = Random.Range(MinRotOffset,MaxRotOffset);
		
		// The result picks the side of the rotation offset. Any result other than 0 or 1 leaves
		// both rotations at their inspector values.
		switch(Trackingtong.RandomizerMethod(2,0,2000,0)){
			case 0:
				{ArriveRott = new Vector3(0,0,SettedRot.z + (RandomoffsetPreFix*SettingRottFract));
				OffScreenRot = new Vector3(0,0,SettedRot.z + (RandomoffsetPreFix*(1-SettingRottFract)));}
				break;
			case 1:
				{ArriveRott = new Vector3(0,0,SettedRot.z - (RandomoffsetPreFix*SettingRottFract));
				OffScreenRot = new Vector3(0,0,SettedRot.z - (RandomoffsetPreFix*(1-SettingRottFract)));}
				break;
		}
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + AriveTime;
		CurrState = Staters.Arriving;
	}	
	void Update () {
		UberM();
	}
	void UberM () {
		switch(CurrState){
			case Staters.Arriving:
				if(MakeRotAndPosM(OffScreenPos,ArrivePos,OffScreenRot,ArriveRott)){
					StartTimeHolder = Time.time;
					MaxTimeHolder = StartTimeHolder + SettingTime;
					CurrState = Staters.AtPos;
				}
				break;
			case Staters.AtPos:
				// The AtPos state and the AtPos flag differ: the state starts the settling phase,
				// while the flag is set only when settling has finished.
				if(!AtPos){
					if(MakeRotAndPosM(ArrivePos,ArrivePos,ArriveRott,SettedRot)){
						AtPos = true;
					}
				}
				break;
		}
	}
	/// <summary>
	/// Returns true only after MaxTimeHolder has passed, and moves nothing on that frame. The last
	/// pose applied is therefore from the frame before the deadline. Position is local, but
	/// rotation is world.
	/// </summary>
	bool MakeRotAndPosM (Vector3 FromPos, Vector3 ToPos, Vector3 FromRot, Vector3 ToRot) {
		bool Clave = false;
		if(Time.time > MaxTimeHolder){
			Clave = true;
		}else{
			float Lerper = Mathf.InverseLerp(StartTimeHolder,MaxTimeHolder,Time.time);
			transform.localPosition = Vector3.Lerp(FromPos,ToPos,Lerper);
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(FromRot),Quaternion.Euler(ToRot),Lerper);
		}
		return(Clave);
	}
}
