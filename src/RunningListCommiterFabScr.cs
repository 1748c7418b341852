/*
 * Copies running save values into PlayerPrefs, spread over many frames. On enable it resets every
 * counter, picks hard-save or checkpoint mode from the CheckPointSave pref, and splits the four
 * int lists into ListSplitterAmount sublists. Every DoBlocksEveryFrames frames, LateUpdate
 * advances one category in a fixed order (general, enemy, bribe, coins, strings, floats), writing
 * entries up to a budget set by the frame rate. Once all categories are done it stores the
 * inventory, finishes through NewDoneCallM and recycles itself to the object pool. The saver's copy
 * (Saving set) instead copies each running int pref to the slot, general, enemy, bribe and coins in
 * turn, and finishes through DoneCallM.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunningListCommiterFabScr : MonoBehaviour{

	public static RunningListCommiterFabScr Instance;

	public int DoBlocksEveryFrames;

	int FramesHolder;

	public int PrefAmountPerFrame;

	public int SlowerPrefAmountPerFrame;

	public int FasterPrefAmountPerFrame;

	public int FramesLimitHolder;

	public int ActAmounterCounter;

	int PerFrameBlockCounter;

	public int ListSplitterAmount;

	public List<PrefBuilderListHolder> GeneralSubLists = new List<PrefBuilderListHolder>();

	public bool DoneGeneralList;

	public bool[] DoneGeneralListBoolers;

	public int GeneralListCounter;

	public List<PrefBuilderListHolder> EnemySubLists = new List<PrefBuilderListHolder>();

	public bool DoneEnemyList;

	public bool[] DoneEnemyListBoolers;

	public int EnemyListCounter;

	public List<PrefBuilderListHolder> BribeSubLists = new List<PrefBuilderListHolder>();

	public bool DoneBribeList;

	public bool[] DoneBribeListBoolers;

	public int BribeListCounter;

	public List<PrefBuilderListHolder> CoinsSubLists = new List<PrefBuilderListHolder>();

	public bool DoneCoinsList;

	public bool[] DoneCoinsListBoolers;

	public int CoinsListCounter;

	public bool DoneStringsList;

	public int StringsListCounter;

	public bool DoneFloatsList;

	public int FloatsListCounter;

	int CheckHolder;

	bool CheckedCheck;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public enum Modes{

		HardSave,
		Checkpoint

	}

	public Modes CurrMode;

	public bool Saving;

	/// <summary>
	/// Every counter and done flag is reset here, so a pooled copy starts a fresh save each time it
	/// is enabled.
	/// </summary>
	void OnEnable(){

		Instance = this;

		DoneGeneralListBoolers = new bool[ListSplitterAmount];
		DoneEnemyListBoolers = new bool[ListSplitterAmount];
		DoneBribeListBoolers = new bool[ListSplitterAmount];
		DoneCoinsListBoolers = new bool[ListSplitterAmount];

		ActAmounterCounter = PrefAmountPerFrame;

		CheckedCheck = false;

		if(PlayerPrefs.GetInt("CheckPointSave") == 1){

			CurrMode = Modes.Checkpoint;

		}else{

			CurrMode = Modes.HardSave;

		}

		DoneGeneralList = false;

		GeneralListCounter = 0;

		DoneEnemyList = false;

		EnemyListCounter = 0;

		DoneBribeList = false;

		BribeListCounter = 0;

		DoneCoinsList = false;

		CoinsListCounter = 0;

		DoneStringsList = false;

		StringsListCounter = 0;

		DoneFloatsList = false;

		FloatsListCounter = 0;

		// The first batch runs DoBlocksEveryFrames frames after enabling.
		FramesHolder = Time.frameCount + DoBlocksEveryFrames;

		Trackingtong.SpawnVisualSaveFab();

		SubListFillerM(ref GeneralSubLists,GamePlayerPrefList.Database.RunningLists.GeneralList);
		SubListFillerM(ref EnemySubLists,GamePlayerPrefList.Database.RunningLists.EnemyList);
		SubListFillerM(ref BribeSubLists,GamePlayerPrefList.Database.RunningLists.BribeList);
		SubListFillerM(ref CoinsSubLists,GamePlayerPrefList.Database.RunningLists.CoinList);

	}

	/// <summary>
	/// Splits BaseList into ListSplitterAmount equal slices and appends the leftover items to the
	/// last slice, taken from the end of the list backwards. For example, 11 items in 3 slices give
	/// indices 0–2, 3–5 and 6–8, then 10 and 9 are added to the last slice. ListSplitterAmount must
	/// be above zero because it divides the count.
	/// </summary>
	void SubListFillerM(ref List<PrefBuilderListHolder> SubLister,List<PrefsBuilderScript> BaseList){

		int CopyAmount = 0;

		int SubListCount = 0;

		if(BaseList.Count%ListSplitterAmount == 0){
			CopyAmount = BaseList.Count/ListSplitterAmount;
		}else{
			CopyAmount = BaseList.Count/ListSplitterAmount;
		}

		List<PrefsBuilderScript> SubListContainer = new List<PrefsBuilderScript>();

		SubLister.Clear();

		for(int i = 0;i < ListSplitterAmount;i++){

			SubLister.Add(new PrefBuilderListHolder());
			SubLister[i].Listt = BaseList.GetRange(i * CopyAmount,CopyAmount);
			SubListCount += SubLister[i].Listt.Count;

		}

		if(SubListCount < BaseList.Count){

			for(int i = 1;i <= (BaseList.Count - SubListCount);i++){

				SubLister[SubLister.Count-1].Listt.Add(BaseList[BaseList.Count-i]);

			}

		}

	}

	void LateUpdate () {

		if(Time.frameCount >= FramesHolder){

			if(!CheckedCheck){

				CheckHolder = PlayerPrefs.GetInt("ActiveCheckpoint");

				CheckedCheck = true;

			}

			PerFrameBlockCounter = 0;

			// The frame rate sets the budget: above 60 fps uses FasterPrefAmountPerFrame, above 50
			// uses PrefAmountPerFrame, and anything else uses SlowerPrefAmountPerFrame. A 0.02 s
			// frame is exactly 50 fps, so it gets the slower budget.
			if((1/Time.deltaTime) > 60){

				ActAmounterCounter = FasterPrefAmountPerFrame;

			}else if((1/Time.deltaTime) > 50){

				ActAmounterCounter = PrefAmountPerFrame;

			}else{

				ActAmounterCounter = SlowerPrefAmountPerFrame;

			}

			// Only one category is worked on per tick, and a category begins only after every
			// earlier one has reported done.
			if(Saving && !DoneGeneralList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.GeneralList,ref GeneralListCounter,ref DoneGeneralList);

			}else if(Saving && !DoneEnemyList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.EnemyList,ref EnemyListCounter,ref DoneEnemyList);

			}else if(Saving && !DoneBribeList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.BribeList,ref BribeListCounter,ref DoneBribeList);

			}else if(Saving && !DoneCoinsList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.CoinList,ref CoinsListCounter,ref DoneCoinsList);

			}else if(Saving){

				DoneCallM();

			}else if(!DoneGeneralList){

				RunListPrefM(GeneralSubLists,ref DoneGeneralListBoolers,ref GeneralListCounter,ref DoneGeneralList);

			}else if(!DoneEnemyList){

				RunListPrefM(EnemySubLists,ref DoneEnemyListBoolers,ref EnemyListCounter,ref DoneEnemyList);

			}else if(!DoneBribeList){

				RunListPrefM(BribeSubLists,ref DoneBribeListBoolers,ref BribeListCounter,ref DoneBribeList);

			}else if(!DoneCoinsList){

				RunListPrefM(CoinsSubLists,ref DoneCoinsListBoolers,ref CoinsListCounter,ref DoneCoinsList);

			}else if(!DoneStringsList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.StringsList,ref StringsListCounter,ref DoneStringsList);

			}else if(!DoneFloatsList){

				RunListPrefM(GamePlayerPrefList.Database.RunningLists.FloatsList,ref FloatsListCounter,ref DoneFloatsList);

			}else{

				InventorySaverM();

				NewDoneCallM();

			}

			// The next tick is scheduled after every tick, including the finishing one.
			FramesHolder = Time.frameCount + DoBlocksEveryFrames;
		
		}

	}

	void NewDoneCallM(){

		// Entry 3 of the floats list becomes the camera countdown when it is above 70; otherwise
		// the countdown is set to 1200. Either way CameraCountdownDone is cleared.
		float FloatHolder = GamePlayerPrefList.Database.RunningLists.FloatsList[3].ParamValue;

		if(FloatHolder > 70){

			PlayerPrefs.SetInt("CameraCountdownDone",0);

			PlayerPrefs.SetFloat("CameraCountdownVal",FloatHolder);

		}else{

			PlayerPrefs.SetInt("CameraCountdownDone",0);

			PlayerPrefs.SetFloat("CameraCountdownVal",1200);

		}

		PlayerPrefs.SetInt("ActiveCheckPhone",0);
		PlayerPrefs.SetInt("NextSceneSpecialSong",0);

		GamePlayerPrefList.Database.RunningPrefabEnderM();

		ObjectPool.Recycle<Transform>(transform);

	}

	void InventorySaverM(){

		// Writes the slot count and each slot's PrefValue under indexed keys; an empty list writes
		// nothing.
		if(GamePlayerPrefList.Database.RunningLists.InventList.Count > 0){

			PlayerPrefs.SetInt("TempInventorySlots",GamePlayerPrefList.Database.RunningLists.InventList.Count);

			for(int i = 0;i < GamePlayerPrefList.Database.RunningLists.InventList.Count;i++){

				PlayerPrefs.SetInt("TempInventorySlot" + i.ToString(),GamePlayerPrefList.Database.RunningLists.InventList[i].PrefValue);

			}

		}

	}

	/// <summary>
	/// Writes float entries from Counter onward until the shared per-tick budget is spent. Counter
	/// carries the position into the next tick, and DoneBool is set only in the call that writes
	/// the last entry. For example, 7 entries with a budget of 3 take three ticks, writing 3, 3 and
	/// 1.
	/// </summary>
	void RunListPrefM(List<FloatsBuilder> Listt,ref int Counter,ref bool DoneBool){

		bool Check = false;

		for(int i = Counter;i < Listt.Count;i++){

			if(PerFrameBlockCounter < ActAmounterCounter){

				PlayerPrefs.SetFloat(Listt[Counter].ParamName,Listt[Counter].ParamValue);

				PerFrameBlockCounter++;

				Counter++;

				if(i >= Listt.Count-1){

					Check = true;

				}

			}else{

				break;

			}

		}

		if(Check){

			DoneBool = true;

		}

	}

	/// <summary>
	/// Pages through the list the same way as the float version, storing each Text under its Title.
	/// </summary>
	void RunListPrefM(List<StringsBuilder> Listt,ref int Counter,ref bool DoneBool){

		bool Check = Counter >= Listt.Count;

		for(int i = Counter;i < Listt.Count;i++){

			if(PerFrameBlockCounter < ActAmounterCounter){

				PlayerPrefs.SetString(Listt[Counter].Title,Listt[Counter].Text);

				PerFrameBlockCounter++;

				Counter++;

				if(i >= Listt.Count-1){

					Check = true;

				}

			}else{

				break;

			}

		}

		if(Check){

			DoneBool = true;

		}

	}

	/// <summary>
	/// Handles one sublist per call. It finds the first slice not yet flagged done and writes from
	/// Counter up to the budget; if Counter has already reached that slice's end, it resets Counter
	/// to 0 and flags the slice without writing. DoneBool is set only by a call that finds every
	/// flag already true. For example, with 2 slices of 4 entries and a budget of 10: tick 1 writes
	/// slice 0, tick 2 flags it, tick 3 writes slice 1, tick 4 flags it, and tick 5 sets DoneBool.
	/// </summary>
	void RunListPrefM(List<PrefBuilderListHolder> Listt,ref bool[] TempListBoolers,ref int Counter,ref bool DoneBool){

		bool Checker = true;

		for(int i = 0;i < TempListBoolers.Length;i++){

			if(!TempListBoolers[i]){

				if(Counter < Listt[i].Listt.Count){

					// Budget slots are counted from PerFrameBlockCounter, which is 0 at the start
					// of each tick, so a slice gets up to ActAmounterCounter writes per tick.
					for(int k = PerFrameBlockCounter;k < ActAmounterCounter;k++){

						if(Counter >= Listt[i].Listt.Count){

							break;

						}

						PlayerPrefs.SetInt(Listt[i].Listt[Counter].PrefName,Listt[i].Listt[Counter].PrefValue);
						Counter++;

					}

				}else{

					Counter = 0;
					TempListBoolers[i] = true;

				}

				Checker = false;

				break;

			}

		}

		if(Checker){

			DoneBool = true;

		}

	}

	/// <summary>
	/// Writes the player's state under keys suffixed with the CurrentFilePref number: burst energy,
	/// health, status, money and inventory. It then writes the scene name and checkpoint flags, has
	/// the database take the saved slot into its lists and files, and recycles the object.
	/// </summary>
	void DoneCallM(){

		string FileString = PlayerPrefs.GetInt("CurrentFilePref").ToString();

		PlayerPrefs.SetFloat("TempMaxBurstEnergyFile" + FileString,PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		PlayerPrefs.SetFloat("TempCurrBurstEnergyFile" + FileString,PlayerPrefs.GetFloat("TempCurrBurstEnergy"));

		if(GameObject.FindWithTag("Player")){

			GameObject Character = GameObject.Find("Main Character(Clone)");

			int CheckHolder = 0;

			// A hard save keeps current health and maps the statuses Normal, Poisoned and Burnt to
			// 0, 1 and 2. A checkpoint save stores max health and status 0.
			switch(CurrMode){

			case Modes.HardSave:

				PlayerPrefs.SetInt("TempCurrHealthFile" + FileString,GameObject.FindWithTag("Player").GetComponent<PlayerHeatlhScript>().CurrentHealth);

				switch(Character.GetComponent<PlayerHeatlhScript>().CurrStatus){

				case PlayerHeatlhScript.Statuses.Normal:

					CheckHolder = 0;

					break;

				case PlayerHeatlhScript.Statuses.Poisoned:

					CheckHolder = 1;

					break;

				case PlayerHeatlhScript.Statuses.Burnt:

					CheckHolder = 2;

					break;

				}

				PlayerPrefs.SetInt("TempPlayerStatusFile" + FileString,CheckHolder);

				break;

			case Modes.Checkpoint:

				PlayerPrefs.SetInt("TempCurrHealthFile" + FileString,GameObject.FindWithTag("Player").GetComponent<PlayerHeatlhScript>().MaxHealth);

				CheckHolder = 0;

				PlayerPrefs.SetInt("TempPlayerStatusFile" + FileString,CheckHolder);

				break;

			}

			PlayerPrefs.SetInt("TempPlayerMoneyFile" + FileString,Character.GetComponent<PlayerPurseScript>().PlayerMoney);

			if(Character.GetComponent<PlayerInventory>().Inventory.Count > 0){

				PlayerPrefs.SetInt("TempInventorySlotsFile" + FileString,Character.GetComponent<PlayerInventory>().Inventory.Count);

				for(int k = 0;k < Character.GetComponent<PlayerInventory>().Inventory.Count;k++){

					PlayerPrefs.SetInt("TempInventorySlot" + k.ToString() + "File" + FileString,Character.GetComponent<PlayerInventory>().Inventory[k].ItemID);

				}

			}else{

				PlayerPrefs.SetInt("TempInventorySlotsFile" + FileString,0);

			}

		}

		PlayerPrefs.SetString("File" + FileString + "SaveScene",Application.loadedLevelName);

		PlayerPrefs.SetFloat("File" + FileString + "CameraCountdownVal",PlayerPrefs.GetFloat("CameraCountdownVal"));

		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);

		PlayerPrefs.SetInt("File" + FileString + "CameraCountdownDone",PlayerPrefs.GetInt("CameraCountdownDone"));

		// A checkpoint save records the scene and sets ActiveCheckpoint to 1; a hard save sets it
		// to 0.
		switch(CurrMode){

		case Modes.HardSave:

			PlayerPrefs.SetInt("ActiveCheckpoint",0);

			break;

		case Modes.Checkpoint:

			PlayerPrefs.SetString("CheckPointScene",Application.loadedLevelName);
			PlayerPrefs.SetInt("ActiveCheckpoint",1);

			break;

		}

		PlayerPrefs.SetInt("ActiveCheckPhone",0);
		PlayerPrefs.SetInt("NextSceneSpecialSong",0);
		PlayerPrefs.SetInt("CanLoadScenes",1);

		GamePlayerPrefList.Database.SavingPrefabEnderM(CurrMode);

		ObjectPool.Recycle<Transform>(transform);

	}

	/// <summary>
	/// Copies each int pref from its plain name, so the running value must already be stored there.
	/// Hard saves write to name+"File"+CurrentFile, and checkpoint saves write to
	/// "Checkpoint"+name. Paging and completion work as in the float version.
	/// </summary>
	void RunListPrefM(List<PrefsBuilderScript> Listt,ref int Counter,ref bool DoneBool){

		bool Check = false;

		for(int i = Counter;i < Listt.Count;i++){

			if(PerFrameBlockCounter < ActAmounterCounter){

				switch(CurrMode){

				case Modes.HardSave:

					PlayerPrefs.SetInt(Listt[i].PrefName+"File"+GamePlayerPrefList.Database.CurrentFile,PlayerPrefs.GetInt(Listt[i].PrefName));

					break;

				case Modes.Checkpoint:

					PlayerPrefs.SetInt("Checkpoint"+Listt[i].PrefName,PlayerPrefs.GetInt(Listt[i].PrefName));

					break;

				}

				PerFrameBlockCounter++;

				Counter++;

				if(i >= Listt.Count-1){

					Check = true;

				}

			}else{

				break;

			}

		}

		if(Check){

			DoneBool = true;

		}

	}

}
