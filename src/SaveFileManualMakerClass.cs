/*
 * After a fixed delay at start, moves save lists between this component's inspector lists and
 * GamePlayerPrefList.Database, in one direction or the other. With SetList, the six inspector
 * lists are written into both the running set and the file-1 set, and the database is then told to
 * save its file. With CopyList, the database's current lists are pulled into the inspector fields
 * instead. If both flags are set, both coroutines start and wait the same delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaveFileManualMakerClass:MonoBehaviour {


    public bool SetList;
    public bool CopyList;
    /// <summary>
    /// Seconds both coroutines wait before they read GamePlayerPrefList.Database.
    /// </summary>
    float CopyWaitTime = 2f;
    public List<PrefsBuilderScript> GeneralList = new List<PrefsBuilderScript>();
    public List<StringsBuilder> StringList = new List<StringsBuilder>();
    public List<FloatsBuilder> FloatList= new List<FloatsBuilder>();
    public List<PrefsBuilderScript> EnemiesList = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> BribesList = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> CoinsList = new List<PrefsBuilderScript>();
	
	void Start () {
        if (CopyList) {
            StartCoroutine(CopyWaiterM());
        }
        if (SetList) {
            StartCoroutine(SetWaiterM());
        }
	}
    IEnumerator SetWaiterM() {

        yield return new WaitForSeconds(CopyWaitTime);
        GamePlayerPrefList GameListHolder = GamePlayerPrefList.Database;

        // Each target gets its own new List, so adding or removing entries in one set does not
        // change the other set or the inspector lists.
        GameListHolder.RunningLists.GeneralList = new List<PrefsBuilderScript>(GeneralList);
        GameListHolder.RunningLists.StringsList = new List<StringsBuilder>(StringList);
        GameListHolder.RunningLists.FloatsList = new List<FloatsBuilder>(FloatList);
        GameListHolder.RunningLists.EnemyList = new List<PrefsBuilderScript>(EnemiesList);
        GameListHolder.RunningLists.BribeList = new List<PrefsBuilderScript>(BribesList);
        GameListHolder.RunningLists.CoinList = new List<PrefsBuilderScript>(CoinsList);
        GameListHolder.File1Lists.GeneralList = new List<PrefsBuilderScript>(GeneralList);
        GameListHolder.File1Lists.StringsList = new List<StringsBuilder>(StringList);
        GameListHolder.File1Lists.FloatsList = new List<FloatsBuilder>(FloatList);
        GameListHolder.File1Lists.EnemyList = new List<PrefsBuilderScript>(EnemiesList);
        GameListHolder.File1Lists.BribeList = new List<PrefsBuilderScript>(BribesList);
        GameListHolder.File1Lists.CoinList = new List<PrefsBuilderScript>(CoinsList);

        // Runs only after both the running and the file-1 sets have been filled.
        GameListHolder.GameFileSavingM();
    }
    IEnumerator CopyWaiterM()
    {
        yield return new WaitForSeconds(CopyWaitTime);
        GamePlayerPrefList GameListHolder = GamePlayerPrefList.Database;
        // These are plain reference assignments, not copies, so the inspector fields and the
        // database afterwards hold the very same list objects, and an edit through either shows in
        // both.
        GeneralList = GameListHolder.PrefList;
        StringList = GameListHolder.StringsList;
        FloatList = GameListHolder.FloatsList;
        EnemiesList = GameListHolder.EnemiesList;
        BribesList = GameListHolder.EnemiesBribeList;
        CoinsList = GameListHolder.CoinsList;

    }
}
