/*
 * Draws an expanding ring of eight line objects that grows outward from the centre, then shrinks
 * back and returns itself to the pool. OnEnable zeroes every size, picks a random alpha, target
 * width, target height and speed, and starts the looping sound. Update then recolours the lines
 * and runs the grow or fade steps each frame. Fading starts once the shared depth scale passes
 * MaxAllowedSize. It ends when that scale reaches zero, at which point the sound stops and the
 * object is recycled.
 */
using UnityEngine;
public class WallWavesScr : MonoBehaviour {

	public enum Staters{Growing,Fading};

	public GameObject[] Lines;

	public float MinAlpha,MaxAlpha;
	float AlphaHolder;
	Vector3 SizeHolder;
	float DistHolder,WidthHolder,HeighHolder;

	public float MinGrowSpeed,MaxGrowSpeed;
	float GrowSpeed;

	public float MinWidth,MaxWidth;
	float TargetWidth;

	public float MinHeight,MaxHeight;
	float TargetHeigh;

	public Color[] LineColors;

	public float MaxAllowedSize;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public AudioClip WaveSound;

	public Staters CurrState;
	float MaxSizerHoldert;
	float BlinkerTimer;

	void OnEnable(){
		AlphaHolder=Random.Range(MinAlpha,MaxAlpha);
		SizeHolder=Vector3.zero;
		MakeLinesSizes(SizeHolder);
		DistHolder=0;
		WidthHolder=0;
		HeighHolder=0;
		TargetWidth=Random.Range(MinWidth,MaxWidth);
		TargetHeigh=Random.Range(MinHeight,MaxHeight);
		GrowSpeed=Random.Range(MinGrowSpeed,MaxGrowSpeed);

		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),WaveSound);

		CurrState=Staters.Growing;
	}

	void Update(){

		ColorChangingM();
		switch(CurrState){
		case Staters.Growing:
			AdderM();
			FarAwayM();
			SizerM();
			SizeCheckerM();
		break;
		case Staters.Fading:
			Reducer();
			FarAwayM();
			SizerM();
		break;
		}
	}
	void SizeCheckerM(){
		// All lines share one scale, so Lines[7] stands in for the whole ring. Its z equals
		// DistHolder, so this check limits how far the ring travels.
		if(Lines[7].transform.localScale.z>MaxAllowedSize){
			// This peak depth becomes the full-alpha reference for the fade.
			MaxSizerHoldert=Lines[7].transform.localScale.z;
			CurrState=Staters.Fading;
		}
	}
	void SizerM(){
		SizeHolder=new Vector3(WidthHolder,HeighHolder,DistHolder);
		MakeLinesSizes(SizeHolder);
	}
	void FarAwayM(){
		// Each line sits DistHolder along its own direction, either on an axis or on a 0.75
		// diagonal. For example, a DistHolder of 2 puts Lines[4] at (1.5,0,1.5).
		Lines[0].transform.localPosition=PushInDirectionM(new Vector3(-1,0,0));
		Lines[1].transform.localPosition=PushInDirectionM(new Vector3(1,0,0));
		Lines[2].transform.localPosition=PushInDirectionM(new Vector3(0,0,-1));
		Lines[3].transform.localPosition=PushInDirectionM(new Vector3(0,0,1));

		Lines[4].transform.localPosition=PushInDirectionM(new Vector3(0.75f,0,0.75f));
		Lines[5].transform.localPosition=PushInDirectionM(new Vector3(-0.75f,0,0.75f));
		Lines[6].transform.localPosition=PushInDirectionM(new Vector3(0.75f,0,-0.75f));
		Lines[7].transform.localPosition=PushInDirectionM(new Vector3(-0.75f,0,-0.75f));
	}
	Vector3 PushInDirectionM(Vector3 PushDir){
		return (Vector3.zero+(PushDir*DistHolder));
	}
	void AdderM(){
		// Distance grows every frame with no limit here. Width and height stop once they reach
		// their targets, which they may overshoot by up to one step.
		DistHolder+=GrowSpeed;
		if(HeighHolder<TargetHeigh){
			HeighHolder+=GrowSpeed;
		}
		if(WidthHolder<TargetWidth){
			WidthHolder+=GrowSpeed;
		}
	}
	void Reducer(){
		DistHolder-=GrowSpeed;
		if(HeighHolder>0){
			HeighHolder-=GrowSpeed;
		}
		if(WidthHolder>0){
			WidthHolder-=GrowSpeed;
		}
		// Alpha tracks the shrinking depth as a fraction of its peak. A peak of 10 and a current
		// depth of 5 give an alpha of 0.5.
		AlphaHolder=Mathf.InverseLerp(0,MaxSizerHoldert,Lines[7].transform.localScale.z);
		if(AlphaHolder<=0){
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			ObjectPool.Recycle(transform);
		}
	}
	void MakeLinesSizes(Vector3 MakeSize){
		for(int I = 0; I<Lines.Length;I++){
			Lines[I].transform.localScale=MakeSize;
		}
	}
	void ColorChangingM(){
		float TimeHolder = Time.time;
		// A new colour is picked at most every 0.05 s. The timer resets only when the pick differs
		// from the current colour, so a repeated pick is retried on the next frame.
		if(TimeHolder>BlinkerTimer){
			int TargetInt = Trackingtong.RandomizerMethod(LineColors.Length,0,LineColors.Length*1000,0);
			Color TargetColor = LineColors[TargetInt];
			TargetColor.a = AlphaHolder;
			if(Lines[Lines.Length-1].GetComponent<Renderer>().material.color!=TargetColor){
				for(int I = 0; I<Lines.Length;I++){
					Lines[I].GetComponent<Renderer>().material.color=TargetColor;
				}
				BlinkerTimer=TimeHolder+0.05f;
			}
		}
	}
}
