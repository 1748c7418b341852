/*
 * Pins a platform to Gregory's sprite and picks its depth from the player's position and
 * animation. Each Update sets the flip multiplier first, then the z, then the position, so the
 * placement always uses this frame's values. The collision handlers keep OnThis in step with
 * player contact. OnThisMethod uses OnThis to switch a MovingPlatformScript on or off.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregBladePlatSetter : MonoBehaviour{
	public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
	public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();
	public GameObject Gregory;
	private tk2dSprite Spritter;
	private float Mulper;
	private float TobeZ;
	public float OffsetZ;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private MovingPlatformScript MoverUber;
	public bool OnThis;
	public float OffsetY;
	private void OnCollisionEnter (Collision Detektor){
		// PlayerS stays null until ToBeZMethod has found the player, so contacts before then are
		// ignored.
		if (Detektor.gameObject == PlayerS){
			OnThis = true;
		}
	}
	private void OnCollisionExit (Collision Detektor){
		if (Detektor.gameObject == PlayerS){
			OnThis = false;
		}
	}
	// Start is called before the first frame update
	void Start () {
		Spritter = Gregory.GetComponent <tk2dSprite> ();
		// This is only a starting value; MulperSetterMethod overwrites it on the first Update.
		Mulper = 1;
	}

	// Update is called once per frame
	void Update () {
		MulperSetterMethod ();
		ToBeZMethod ();
		PlacingMethod ();
		OnThisMethod ();
	}
	private void OnThisMethod (){
		bool b = true;
		if (Explorer == null){
			Explorer = Trackingtong.ExploreFiller (Explorer);
		} else {
			// A grounded player below the platform's y cannot be standing on it, so a stale OnThis
			// is cleared here. The mover is toggled only when its enabled state differs, which
			// keeps PlayerOn in step with it.
			if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerS.transform.position.y < transform.position.y && OnThis){
				OnThis = false;
			}
			if (MoverUber == null){
				MoverUber = GetComponent <MovingPlatformScript> ();
			}
			if (OnThis == b && !MoverUber.enabled){
				MoverUber.PlayerOn = true;
				MoverUber.enabled = true;
			} else if (OnThis != b && MoverUber.enabled){
				MoverUber.PlayerOn = false;
				MoverUber.enabled = false;
			}
		}
	}
	private void PlacingMethod (){
		// Only the first entry of each offset list is used, so both lists must be non-empty. The X
		// offset is multiplied by Mulper, so it mirrors with Gregory's facing: with ParamValue
		// 0.5, the platform sits 0.5 to the right when flipped and 0.5 to the left otherwise.
		transform.position = new Vector3 (Gregory.transform.position.x + (OffsetsX [0].ParamValue * Mulper), Gregory.transform.position.y + OffsetsY [0].ParamValue, TobeZ);
	}
	private void ToBeZMethod (){
		// Until the player is found, TobeZ keeps its default of 0.
		if (PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		} else {
			if (Explorer == null){
				Explorer = PlayerS.GetComponent <Explore_Movement> ();
			}
			// Above the height position.y + OffsetY, an airborne player puts the platform OffsetZ
			// below the player's z only during clips 24, 25, 20 or 21 of Explore_Movement.Anims;
			// otherwise it matches the player's z. On the ground, the z is updated only when
			// GroundBelow is set, so it keeps its last value otherwise. Below that height, the
			// platform always sits OffsetZ below the player's z.
			if (PlayerS.transform.position.y >= transform.position.y + OffsetY){
				if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
					tk2dSpriteAnimator PlayerAmminator = PlayerS.GetComponent <tk2dSpriteAnimator> ();
					if (PlayerAmminator.IsPlaying (Explorer.Anims [24].Text)){
						TobeZ = PlayerS.transform.position.z - OffsetZ;
					} else if (PlayerAmminator.IsPlaying (Explorer.Anims [25].Text)){
						TobeZ = PlayerS.transform.position.z - OffsetZ;
					} else if (PlayerAmminator.IsPlaying (Explorer.Anims [20].Text)){
						TobeZ = PlayerS.transform.position.z - OffsetZ;
					} else if (PlayerAmminator.IsPlaying (Explorer.Anims [21].Text)){
						TobeZ = PlayerS.transform.position.z - OffsetZ;
					} else {
						TobeZ = PlayerS.transform.position.z;
					}
				} else {
					if (Explorer.GroundBelow){
						TobeZ = PlayerS.transform.position.z;
					}
				}
			} else {
				TobeZ = PlayerS.transform.position.z - OffsetZ;
			}
		}
	}
	private void MulperSetterMethod (){
		bool b = true;
		// The result is 1 when FlipX is set and -1 otherwise.
		if (Spritter.FlipX){
			if (Spritter.FlipX == b){
				if (Mulper != 1){
					Mulper = 1;
				}
			}
		} else {
			if (Mulper != -1){
				Mulper = -1;
			}
		}
	}
}
