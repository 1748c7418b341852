/*
 * Keeps a field of pooled dark shroud sprites around the camera. It also fades a fog sound in
 * while Mr Handy is consuming and out otherwise. On start it parents itself to the main camera 3
 * units ahead and creates one pool per prefab. It then spawns Values[0] shrouds, rounded. Each
 * frame it tops the count back up by one when fewer are found than that target. The sound follows
 * the player once the player and Handy's script have been found.
 */
using UnityEngine;
using System.Collections.Generic;

public class DarkFogManager : MonoBehaviour {
	GameObject PlayerS;
	MrHandyCharacterScript HandyScr;
	
	public List<Component> ShroudFabs = new List<Component>(); 
	public List<FloatsBuilder> Values = new List<FloatsBuilder>(); 
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public GameObject AudioObjt;
	float MaxVol;
	public float VolLerpSpeed;
	bool RisingOff;
	
	void Start() {
		// 10% of the saved SFX volume. With no saved value, PlayerPrefs returns 0.
		MaxVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
		transform.parent = GameObject.FindWithTag("MainCamera").transform;
		transform.localPosition = new Vector3 (0f, 0f, 3f);
		foreach (Component ShroudF in ShroudFabs) {
			ObjectPool.CreatePool<Component>(ShroudF);
		}
		for (int h = 0; h < Mathf.RoundToInt(Values[0].ParamValue); h++) {
			SpawnM1(Values[1].ParamValue, Values[2].ParamValue, Values[3].ParamValue, Values[4].ParamValue);
		}
	}
	
	void Update () {
		CheckIfNotMaxed();
		MakeSoundM();
	}

	void MakeSoundM() {
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
		else if (HandyScr == null) {
			HandyScr = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();
		}
		else {
			AudioObjt.transform.position = PlayerS.transform.position;
			if (HandyScr.Consuming) {
				LerpAudioVolToM(MaxVol);
			}
			else {
				LerpAudioVolToM(0f);
			}
		}
	}

	/// <summary>
	/// Moves a fixed fraction of the gap each frame, so the fade speed depends on frame rate.
	/// </summary>
	void LerpAudioVolToM(float Target) {
		AudioSource AuSs = AudioObjt.GetComponent<AudioSource>();
		AuSs.volume = Mathf.Lerp(AuSs.volume, Target, VolLerpSpeed);
	}

	/// <summary>
	/// The live count is taken from objects tagged Silver Key. At most one spawn happens per frame.
	/// </summary>
	void CheckIfNotMaxed() {
		if (GameObject.FindGameObjectsWithTag("Silver Key").Length < Mathf.RoundToInt(Values[0].ParamValue)) {
			SpawnM1(Values[1].ParamValue, Values[2].ParamValue, Values[3].ParamValue, Values[4].ParamValue);
		}
	}

	/// <summary>
	/// The scale and DarkShroudScr settings are written onto the chosen prefab itself before it is
	/// passed to ObjectPool.Spawn. A shroud placed left of the manager drifts right, and one placed
	/// right drifts left.
	/// </summary>
	void SpawnM1(float MinX, float MaxX, float MinY, float MaxY) {
		int SelIndex = Trackingtong.RandomizerMethod(ShroudFabs.Count, 0, ShroudFabs.Count * 100, 0);
		ShroudFabs[SelIndex].transform.localScale = new Vector3(Random.Range(Values[5].ParamValue, Values[6].ParamValue), Random.Range(Values[7].ParamValue, Values[8].ParamValue), 1f);
		float Posx = transform.position.x + Random.Range(MinX, MaxX);
		float Posy = transform.position.y + Random.Range(MinY, MaxY);
		DarkShroudScr DarkestShroudz = ShroudFabs[SelIndex].GetComponent<DarkShroudScr>();
		if (Posx < transform.position.x) {
			DarkestShroudz.Direction = DarkShroudScr.MovingDirections.MovingRight;
		}
		else {
			DarkestShroudz.Direction = DarkShroudScr.MovingDirections.MovingLeft;
		}
		DarkestShroudz.TargetAlpha = Random.Range(Values[9].ParamValue, Values[10].ParamValue);
		DarkestShroudz.MoveSpeed = Random.Range(Values[12].ParamValue, Values[13].ParamValue);
		ObjectPool.Spawn<Component>(ShroudFabs[SelIndex], new Vector3(Posx, Posy, transform.position.z + Values[11].ParamValue));
		// The depth offset Values[11] sweeps between about -1 and 1 in 0.01 steps per spawn. It
		// reverses at each end, so consecutive shrouds sit at different z.
		if (RisingOff) {
			if (Values[11].ParamValue < 1f) {
				Values[11].ParamValue += 0.01f;
			}
			else {
				RisingOff = false;
			}
		}
		else {
			if (Values[11].ParamValue > -1f) {
				Values[11].ParamValue -= 0.01f;
			}
			else {
				RisingOff = true;
			}
		}
	}
}
