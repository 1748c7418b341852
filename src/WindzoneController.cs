/*
 * Moves the inherited WindMain value toward a target wind speed that is re-picked after random
 * intervals. A rising or falling sound plays as each new target is chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WindzoneController : ScriptableWindzoneInterface {
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public float MinSpeed,MaxSpeed,MinTime,MaxTime,MinShifter,MaxShifter;
	float CurrSpeed, ShifterSpeed;
	float TargetSpeed;

	public AudioClip UppingWindSound;
	public AudioClip LowingWindSound;

	void Start(){
		Init();
		StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
	}
	void Update(){
		WindSpeedSetterMethod();
	}

	void WindSpeedSetterMethod(){
		if(CurrSpeed<TargetSpeed){
			// Each frame's step is TargetSpeed/ShifterSpeed; for example, a target of 10 with a
			// shifter of 50 moves 0.2 per frame.
			CurrSpeed+=TargetSpeed/ShifterSpeed;
		}
		if(CurrSpeed>TargetSpeed){
			CurrSpeed-=TargetSpeed/ShifterSpeed;
		}
		WindMain=CurrSpeed;
	}

	IEnumerator WindChangerTimer(float WaitTimest){
		float SpeedHolder = Random.Range(MinSpeed,MaxSpeed);
		if(SpeedHolder>=TargetSpeed){
			Trackingtong.PlayOneShotOnSecondary(UppingWindSound);
		}else{
			Trackingtong.PlayOneShotOnSecondary(LowingWindSound);
		}
		TargetSpeed=SpeedHolder;
		ShifterSpeed=Random.Range(MinShifter,MaxShifter);
		yield return new WaitForSeconds(WaitTimest);
		// Each run starts the next one, so a new target is chosen after every random wait.
		StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
	
	}
}
