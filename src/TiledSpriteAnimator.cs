/*
 * Steps a tk2dTiledSprite through sprite names made of BaseSprtName, a space and a frame number.
 * It advances one frame every 1/FramesPerSec seconds and wraps from NumberOfFrames back to
 * FirstFrameNumber. Timing is polled in Update against Time.time while CurrMode is OldMode, which
 * OnEnable always sets.
 */
using UnityEngine;
using System.Collections;

public class TiledSpriteAnimator : MonoBehaviour {

	public int FramesPerSec;
	float FrameTime;
	float TimeHoldert;

	public string BaseSprtName;
	public int NumberOfFrames;
	public int FirstFrameNumber;
	int CurrFrameNumber;
	tk2dSpriteAnimator Minator;
	tk2dTiledSprite Spritter;

	public enum Modes{
		OldMode,
		NewMode
	}
	public Modes CurrMode;

	// Use this for initialization
	void OnEnable () {
		Spritter = GetComponent<tk2dTiledSprite>();
		// With 12 frames per second a frame lasts about 0.083 seconds. With 0 the result is
		// infinite and the frame never changes.
		FrameTime = 1.0F / FramesPerSec;
		CurrFrameNumber = FirstFrameNumber;
		TimeHoldert = Time.time + FrameTime;
		CurrMode = Modes.OldMode;
	}

	// Update is called once per frame
	void Update () {
		switch(CurrMode){
		case Modes.OldMode:
			if(Time.time > TimeHoldert){
				Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);
				// The frame is shown before its number advances. With FirstFrameNumber 1 and
				// NumberOfFrames 4, the names run 1, 2, 3, 4, 1, so NumberOfFrames is the last
				// number shown, not a count.
				if(CurrFrameNumber >= NumberOfFrames){
					CurrFrameNumber = FirstFrameNumber;
				}else{
					CurrFrameNumber += 1;
				}
				TimeHoldert = Time.time + FrameTime;
			}
			break;
		}
	}

	IEnumerator FrameChanger(){
		yield return new WaitForSeconds(FrameTime);
		Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);
		if(CurrFrameNumber >= NumberOfFrames){
			CurrFrameNumber = FirstFrameNumber;
		}else{
			CurrFrameNumber += 1;
		}
		StartCoroutine(FrameChanger());
	}
}
