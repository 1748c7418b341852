/*
 * Drives the minigame's lifecycle as a state machine stepped in Update. Inactive finds the player.
 * StartTheMinigameM, called from the dialog, clears the cauldron and switches the camera, music
 * and machinery into Playing. EndTheMinigameM, called by the cauldron when full, shuts them down
 * into Finished. Two seconds later a black overlay fades in; the player is moved and the camera
 * restored while Waiting; the overlay fades out; the dialog plays its closing talk; and AddSalsaM
 * matches the cauldron against the recipes to grant a result. Done returns to Inactive once the
 * player holds no Salsa-type item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SalsaMinigameManagerScr : MonoBehaviour 
{
	public SalsaMinigameDialogScr Dialogger;
	public SalsaMinigameCauldronScr Cauldronner;
	public TiledSpriteAnimator CentraPieceMinator;
	public BeltsManagerScr BeltsManager;
	public ConveyorBeltMoverScr ConveyorMover;
	public GameObject SwitchesSpawnerM;
	public Texture2D BlackFilter;
	/// <summary>
	/// Only its alpha changes; RGB stays at the default zero, so the overlay is drawn black
	/// whatever BlackFilter holds.
	/// </summary>
	Color GUiColor;
	public Vector2 AfterGamePos;
	public List<IntsBuilder> SalsasAndIds = new List<IntsBuilder>();
	public List<IntArraysBuilder> RecipesArray = new List<IntArraysBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();


	public enum MinigameStates{Inactive,Playing,Finished,Fading,Waiting,UnFading,FinalTalking,Done};
	public MinigameStates CurrState;

	GameObject PlayerS;
	Explore_Movement Explorer;
	Character_Follow CameraMan;
	public float CameraModderY;
	public float MinPosY, MaxPosY;
	public float CameraMinigameSize;
	float SizeHolder;
	float HeighHolder;

	public GameObject[] Blockers;

	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();

	List<int[]> Arrays=new List<int[]>();

	[Range(0.0f, 5.0f)]
    public float MinigameMusicPitch;
	float TempCameraManSpeed;
	MusicBoxScript.SceneTypes Holder;


	void Start () 
	{
		GUiColor.a=0;
	}
	
	void Update () 
	{
		UberM();
	}

	void OnGUI()
	{
		switch(CurrState)
		{			
			default:
			break;

			case MinigameStates.Fading:
				DrawBlackFilterM();
			break;

			case MinigameStates.Waiting:
				DrawBlackFilterM();
			break;

			case MinigameStates.UnFading:
				DrawBlackFilterM();
			break;
		}
    }

	void DrawBlackFilterM()
	{
        GUI.depth = 0;

		GUI.color=GUiColor;
		
        GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), BlackFilter);
    }

	void UberM()
	{
		switch(CurrState)
		{
			default: break;

			case MinigameStates.Inactive:
				FillThePlayerM();
			break;

			case MinigameStates.Playing:
				CameraHeighInGameM();
			break;
			
			case MinigameStates.Fading:
				FadingM();
			break;
			
			case MinigameStates.UnFading:
				UnFadingM();
			break;

			case MinigameStates.FinalTalking:
				FinalTalkingM();
			break;

			case MinigameStates.Done:
				DoneM();
			break;
		}
    }


	void DoneM()
	{
		if(PlayerS.GetComponent<PlayerInventory>().CheckHowManyOfType(ItemAspects.ItemType.Salsa, 0)<=0){
			Dialogger.gameObject.GetComponent<Collider>().enabled=true;
			CurrState=MinigameStates.Inactive;
        }
    }

	void CameraHeighInGameM()
	{
		// InverseLerp clamps to 0..1, so the height falls by up to CameraModderY as the player
		// climbs. With HeighHolder 3, CameraModderY 2, range 0..10 and player y 5, the height is
		// 2. The local Holder hides the music field of the same name.
		float Holder=HeighHolder-CameraModderY*Mathf.InverseLerp(MinPosY,MaxPosY,PlayerS.transform.position.y);
		CameraMan.MakeHeighHolder1(Holder);
	}



	void FinalTalkingM()
	{
		if(!Dialogger.GetComponent<DialogScript>().enabled){
			AddSalsaM();

			CurrState=MinigameStates.Done;
        }
    }

	void AddSalsaM()
	{
		// 10 marks that no recipe matched and falls through to SalsasAndIds[0].
		int Result=10;


		for(int i=0;i<RecipesArray.Count;i++){
			// A fresh copy is made per recipe, since matches remove items from it.
			List<int> HandyArr=ArraysMakerM();

			for(int j=0; j<RecipesArray[i].Array.Count; j++){
                for (int k = 0; k < HandyArr.Count; k++)
                {
					// Each recipe entry consumes at most one equal id, so counts matter but order
					// does not: cauldron 4,7,4 against recipe 7,4,4 empties the list. A match
					// means every cauldron id was used up; the first matching recipe index wins.
					if(RecipesArray[i].Array[j].Value==HandyArr[k]){
						HandyArr.RemoveAt(k);
						break;
                    }
                }
			}

			if(HandyArr.Count==0){
				Result=i;
				break;
            }
        }



		if(Result==0){
			PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(SalsasAndIds[1].Value);
			PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(SalsasAndIds[1].Value);
        }
        else
        {
			// Recipe 0 gives SalsasAndIds[1]; recipes 1 to 6 give SalsasAndIds[2] plus trophy 30
			// and the eureka sound; anything else gives SalsasAndIds[0].
			if(Result==1 || Result==2 || Result==3 || Result==4 || Result==5 || Result==6){
                Trackingtong.UnlockTrophyM(30);

				Trackingtong.PlayEureka();

				PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(SalsasAndIds[2].Value);
				PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(SalsasAndIds[2].Value);
            }
            else
            {
				PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(SalsasAndIds[0].Value);
				PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(SalsasAndIds[0].Value);
            }
        }
    }

	List<int> ArraysMakerM()
	{
		List<int> Result=new List<int>();
		for(int i=0;i<Cauldronner.IdsArray.Length;i++){
			Result.Add(Cauldronner.IdsArray[i]);
        }

		return Result;
    }



	void UnFadingM()
	{
		if(GUiColor.a>0){
			// Steps by 0.01 per frame, so each fade takes about 100 frames and its length depends
			// on frame rate.
			GUiColor.a-=0.01f;
        }
        else
        {
			Dialogger.JustTalkerMethod2();
			CurrState=MinigameStates.FinalTalking;
        }
    }

	void FadingM()
	{
		if(GUiColor.a<1){
			GUiColor.a+=0.01f;
        }
        else
        {
			// At full black, the camera and blockers are restored and spawned switches are
			// recycled while the screen is hidden. Only WaitToUnFade moves the state on to
			// UnFading, since Waiting has no per-frame work.
			Explorer.left=true;
			Explorer.right=false;
			
			StartCoroutine(WaitToUnFade());

			CameraMan.Explore_Distance=SizeHolder;
			CameraMan.MakeHeighHolder1(HeighHolder);

			BlockersAblerM(false);

			ClearSwitchesM();
			CurrState=MinigameStates.Waiting;
        }
    }

	IEnumerator WaitToUnFade()
	{
		// The camera speed is saved so it can be restored after two seconds of following the
		// dialog NPC at speed 40.
		TempCameraManSpeed=CameraMan.spped;

		CameraMan.spped=40;
		CameraMan.OtherToFollow=Dialogger.gameObject;
		CameraMan.CurrentStates=Character_Follow.CameraStates.FollowingOther;

		PlayerS.transform.position=new Vector3(AfterGamePos.x, AfterGamePos.y, PlayerS.transform.position.z);
		
		GameObject MrHandy=GameObject.Find("Mr Handy");
		if(MrHandy!=null){
			MrHandy.transform.position=new Vector3(AfterGamePos.x, AfterGamePos.y+0.2f, MrHandy.transform.position.z);
        }

		yield return new WaitForSeconds(2.0f);

		CameraMan.spped=TempCameraManSpeed;

		CurrState=MinigameStates.UnFading;
		CameraMan.CurrentStates=Character_Follow.CameraStates.FollowingPlayer;
    }



	void FillThePlayerM()
	{
		if(PlayerS==null){
			PlayerS=Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else{
			if(Explorer==null){
				Explorer=PlayerS.GetComponent<Explore_Movement>();
			}
		}
	}


	public void StartTheMinigameM()
	{
		for(int i=0;i<Cauldronner.IdsArray.Length;i++){
			// Zero is the empty marker the cauldron looks for, so every slot must be cleared
			// before items are dropped.
			Cauldronner.IdsArray[i]=0;
		}
		
		CameraMan=GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// Size and height are saved before overriding so FadingM can restore them;
		// CameraHeighInGameM also uses HeighHolder as its base.
		SizeHolder=CameraMan.Explore_Distance;
		HeighHolder=CameraMan.Heigh_for_Explore;
		CameraMan.Explore_Distance=CameraMinigameSize;

		BlockersAblerM(true);

		CentraPieceMinator.enabled=true;

		SwitchesSpawnerM.SetActive(true);

		ConveyorMover.GetComponent<Collider>().enabled=true;
		ConveyorMover.enabled=true;
		ConveyorMover.PlaySoundM();
		BeltsManager.enabled=true;

		Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);


		// The current scene type is saved in Holder for EndTheMinigameM to restore.
		Holder=Trackingtong.MusicBoxFinder().SceneType;
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Action);

		Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, MinigameMusicPitch);

		Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Start);

		CurrState=MinigameStates.Playing;
	}

	void BlockersAblerM(bool Maker)
	{
		for(int i=0;i<Blockers.Length;i++){
			Blockers[i].SetActive(Maker);
		}
	}

	public void AddToSoupSoundM()
	{
		Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
	}

	public void EndTheMinigameM()
	{
		CentraPieceMinator.enabled=false;

		SwitchesSpawnerM.SetActive(false);
		StopAllSwitchesM();

		ConveyorMover.StopSoundM();
		ConveyorMover.GetComponent<Collider>().enabled=false;
		ConveyorMover.enabled=false;
		BeltsManager.enabled=false;

		Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);

		Trackingtong.MakeSceneTypeM(Holder);

		Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Normal);

		CurrState=MinigameStates.Finished;

		// The player is held in Interacting through the fade; the final dialog later sets it
		// again.
		Explorer.Over_State=Explore_Movement.Player_States.Interacting;

		Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Finish);

		StartCoroutine(WaiterToFade());
    }

	void ClearSwitchesM()
	{
		GameObject[] AllPlats=GameObject.FindGameObjectsWithTag("Platform");
		if(AllPlats.Length!=0){
            for (int i = 0; i < AllPlats.Length; i++)
            {
				// Only drop switches are recycled to the pool; other Platform-tagged objects stay.
				if(AllPlats[i].GetComponent<DropSwitchScr>()){
					ObjectPool.Recycle(AllPlats[i].transform);
                }
            }
        }
    }


	IEnumerator WaiterToFade()
	{
		yield return new WaitForSeconds(2.0f);

		CurrState=MinigameStates.Fading;
    }


	void StopAllSwitchesM()
	{
		GameObject[] AllPlats=GameObject.FindGameObjectsWithTag("Platform");
		for(int i=0;i<AllPlats.Length;i++){
			if(AllPlats[i]!=null){
				// Freezes every moving platform in place when the game ends.
				if(AllPlats[i].GetComponent<ConstantMoverScr>()){
					AllPlats[i].GetComponent<ConstantMoverScr>().Speed=0;
                }
            }
        }
    }
}
