/*
 * Snapshots PlayerPrefs into the binary save file that FileGameLoaderFabScr reads, spread over
 * several frames. OnEnable resets progress and splits the four int pref lists of MasterList into
 * ListSplitterAmount chunks. Every DoBlocksEveryFrames frames, LateUpdate fills the General,
 * Enemy, Bribe and Coins turner lists chunk by chunk, then the strings and floats in one go each.
 * When all six are filled, they go into a SaveFileBuilderClass written to persistentDataPath plus
 * "SaveFile.dat". The "CanLoadScenes" pref is then set to 1 and the object destroys itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class FileGameSaverFabScr : MonoBehaviour
{
    public GamePlayerPrefList MasterList;
    /// <summary>
    /// Output lists: their entries carry the final per-slot key names, which the loader writes back
    /// unchanged.
    /// </summary>
    public List<PrefsBuilderScript> GeneralTurner = new List<PrefsBuilderScript>();
    public List<PrefBuilderListHolder> GeneralSubLists = new List<PrefBuilderListHolder>();
    public List<PrefsBuilderScript> EnemiesTurner = new List<PrefsBuilderScript>();
    public List<PrefBuilderListHolder> EnemySubLists = new List<PrefBuilderListHolder>();
    public List<PrefsBuilderScript> BribesTurner = new List<PrefsBuilderScript>();
    public List<PrefBuilderListHolder> BribeSubLists = new List<PrefBuilderListHolder>();
    public List<PrefsBuilderScript> CoinsTurner = new List<PrefsBuilderScript>();
    public List<PrefBuilderListHolder> CoinsSubLists = new List<PrefBuilderListHolder>();
    public List<StringsBuilder> StringTurner = new List<StringsBuilder>();
    public List<FloatsBuilder> FloatsTurner = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int DoBlocksEveryFrames;
    private int FramesHolder;
    public int PrefAmountPerFrame;
    public int SlowerPrefAmountPerFrame;
    public int FasterPrefAmountPerFrame;    
    public int FramesLimitHolder;
    public int ActAmounterCounter;
    private int PerFrameBlockCounter;
    private int CheckHolder;
    /// <summary>
    /// Number of chunks each master list is cut into; it must be above zero, since SubListFillerM
    /// divides by it.
    /// </summary>
    public int ListSplitterAmount; 
    public bool DoneGeneralList;
    /// <summary>
    /// One flag per chunk, set once that chunk has been fully read.
    /// </summary>
    public bool[] DoneGeneralListBoolers;
    public int GeneralListCounter;
    public bool DoneEnemyList;
    public bool[] DoneEnemyListBoolers;
    public int EnemyListCounter;
    public bool DoneBribeList;
    public bool[] DoneBribeListBoolers;
    public int BribeListCounter;
    public bool DoneCoinsList;
    public bool[] DoneCoinsListBoolers;
    public int CoinsListCounter;
    public bool DoneStrings;
    public int StringsCounter;
    public bool DoneFloats;
    public int FloatsCounter;

    private void OnEnable()
    {
        // The arrays are sized from ListSplitterAmount here, so a change to it takes effect on the
        // next enable.
        DoneGeneralListBoolers = new bool [ListSplitterAmount];
        DoneEnemyListBoolers = new bool[ListSplitterAmount];
        DoneBribeListBoolers = new bool[ListSplitterAmount];
        DoneCoinsListBoolers = new bool[ListSplitterAmount];
        ActAmounterCounter = PrefAmountPerFrame;
        if (MasterList == null)
        {
            MasterList = Trackingtong.DataFinder();
        }
        DoneGeneralList = false;
        GeneralListCounter = 0;
        DoneEnemyList = false;
        EnemyListCounter = 0;
        DoneBribeList = false;
        BribeListCounter = 0;
        DoneCoinsList = false;
        CoinsListCounter = 0;
        DoneStrings = false;
        StringsCounter = 0;
        DoneFloats = false;
        FloatsCounter = 0;
        // The first batch waits DoBlocksEveryFrames frames after enabling.
        FramesHolder = Time.frameCount + DoBlocksEveryFrames;
        Trackingtong.SpawnVisualSaveFab();
        SubListFillerM(ref GeneralSubLists, MasterList.PrefList);
        SubListFillerM(ref EnemySubLists, MasterList.EnemiesList);
        SubListFillerM(ref BribeSubLists, MasterList.EnemiesBribeList);
        SubListFillerM(ref CoinsSubLists, MasterList.CoinsList);
    }

    /// <summary>
    /// Cuts BaseList into ListSplitterAmount consecutive chunks of count / amount entries each,
    /// then adds the remainder to the last chunk from the end backwards. Example: 11 entries and 3
    /// chunks give chunks 0-2, 3-5 and 6-8, then items 10 and 9 are appended to the last chunk.
    /// GetRange returns new lists, so appending never changes BaseList.
    /// </summary>
    private void SubListFillerM(ref List<PrefBuilderListHolder> SubLister, List<PrefsBuilderScript> BaseList)
    {
        int Divider = 0;
        int AssigCounter = 0;
        if (BaseList.Count % ListSplitterAmount == 0)
        {
            Divider = BaseList.Count / ListSplitterAmount;
        }else
        {
            Divider = BaseList.Count / ListSplitterAmount;
        }

        for (int Index = 0; Index < ListSplitterAmount; Index++)
        {
            SubLister.Add(new PrefBuilderListHolder());
            SubLister[Index].Listt = BaseList.GetRange(Index * Divider, Divider);
            AssigCounter += SubLister[Index].Listt.Count;
        }

        if (AssigCounter < BaseList.Count)
        {
            for (int Index = 1; Index <= (BaseList.Count - AssigCounter); Index++)
            {
                SubLister[SubLister.Count - 1].Listt.Add(BaseList[BaseList.Count - Index]);
            }
        }
    }

    void LateUpdate()
    {
        if (Time.frameCount >= FramesHolder)
        {
            PerFrameBlockCounter = 0;
            // Same frame-rate-based batch size as the loader: the faster amount above 60 fps, the
            // normal one above 50, otherwise the slower one.
            if (1f / Time.deltaTime > 60)
            {
                ActAmounterCounter = FasterPrefAmountPerFrame;
            }
            else
            {
                if (1f / Time.deltaTime > 50)
                {
                    ActAmounterCounter = PrefAmountPerFrame;
                }
                else
                {
                    ActAmounterCounter = SlowerPrefAmountPerFrame;
                }
            }

            if (!DoneGeneralList)
            {
                RunListPrefM(ref GeneralTurner, GeneralSubLists, ref DoneGeneralListBoolers, ref GeneralListCounter, ref DoneGeneralList);
            }else
            {
                if (!DoneEnemyList)
                {
                    RunListPrefM(ref EnemiesTurner, EnemySubLists, ref DoneEnemyListBoolers, ref EnemyListCounter, ref DoneEnemyList);
                }else
                {
                    if (!DoneBribeList)
                    {
                        RunListPrefM(ref BribesTurner, BribeSubLists, ref DoneBribeListBoolers, ref BribeListCounter, ref DoneBribeList);
                    }else
                    {
                        if (!DoneCoinsList)
                        {
                            RunListPrefM(ref CoinsTurner, CoinsSubLists, ref DoneCoinsListBoolers, ref CoinsListCounter, ref DoneCoinsList);
                        }else
                        {
                            if (!DoneStrings)
                            {
                                StringsPrefTurner();
                            }else
                            {
                                if (!DoneFloats)
                                {
                                    FloatsPrefTurner();
                                }else
                                {    
                                    // File.Create replaces any earlier save; the Grouper fields
                                    // set here are the ones FileGameLoaderFabScr reads back.
                                    BinaryFormatter formatter = new BinaryFormatter();
                                    FileStream stream = File.Create(Application.persistentDataPath + "SaveFile.dat"); 

                                    SaveFileBuilderClass Grouper = new SaveFileBuilderClass();

                                    Grouper.StringsList = StringTurner;
                                    Grouper.FloatsList = FloatsTurner;
                                    Grouper.GeneralList = GeneralTurner;
                                    Grouper.EnemyList = EnemiesTurner;
                                    Grouper.BribeList = BribesTurner;
                                    Grouper.CoinList = CoinsTurner;

                                    formatter.Serialize(stream, Grouper);
                                    stream.Close();
                                    
                                    // Raised only after the file is written and closed.
                                    PlayerPrefs.SetInt("CanLoadScenes", 1);
                                    Destroy(gameObject);
                                }
                            }
                        }
                    }
                }
            }
            FramesHolder = Time.frameCount + DoBlocksEveryFrames;
        }
    }

    /// <summary>
    /// Reads three floats for each of slots 1 to 3, nine entries in all, in a single tick.
    /// </summary>
    private void FloatsPrefTurner()
    {
        for (int Index = 1; Index < 4; Index++)
        {
            FloatsTurner.Add(new FloatsBuilder("TempMaxBurstEnergyFile" + Index, PlayerPrefs.GetFloat("TempMaxBurstEnergyFile" + Index)));
            FloatsTurner.Add(new FloatsBuilder("TempCurrBurstEnergyFile" + Index, PlayerPrefs.GetFloat("TempCurrBurstEnergyFile" + Index)));
            FloatsTurner.Add(new FloatsBuilder("File" + Index + "CameraCountdownVal" , PlayerPrefs.GetFloat("File" + Index + "CameraCountdownVal")));
        }
        DoneFloats = true;
    }

    /// <summary>
    /// Reads two strings for each of slots 1 to 3 plus CheckPointScene, seven entries in all, in a
    /// single tick.
    /// </summary>
    private void StringsPrefTurner()
    {
        for (int Index = 1; Index < 4; Index++)
        {
            StringTurner.Add(new StringsBuilder("FileName" + Index, PlayerPrefs.GetString("FileName" + Index)));
            StringTurner.Add(new StringsBuilder("File" + Index + "SaveScene", PlayerPrefs.GetString("File" + Index + "SaveScene")));
        }
        StringTurner.Add(new StringsBuilder("CheckPointScene", PlayerPrefs.GetString("CheckPointScene")));
        DoneStrings = true;
    }

    /// <summary>
    /// Works only on the first chunk not yet flagged, then breaks, so one chunk is touched per
    /// tick. Counter is shared by all chunks and reset to 0 when a chunk runs out, which uses up
    /// that tick. Once every flag is set, Picker stays true and DoneBool is raised. Example: two
    /// chunks of 5 with batch 10 take five ticks: read, flag, read, flag, finish.
    /// </summary>
    private void RunListPrefM(ref List<PrefsBuilderScript> TurnListt, List<PrefBuilderListHolder> Listt, ref bool[] TempListBoolers, ref int Counter, ref bool DoneBool)
    {
        bool Picker = true;
        for (int Index = 0; Index < TempListBoolers.Length; Index++)
        {
            if (TempListBoolers[Index] == false)
            {
                if (Counter < Listt[Index].Listt.Count)
                {
                    for (int Index2 = PerFrameBlockCounter; Index2 < ActAmounterCounter; Index2++)
                    {
                        if (Counter >= Listt[Index].Listt.Count)
                        {
                            break;
                        }

                        // Each master entry yields four records: its name with File1, File2 and
                        // File3 appended, and its name with Checkpoint prefixed, each holding the
                        // current int value; e.g. 5 entries produce 20.
                        for (int Index3 = 1; Index3 < 4; Index3++)
                        {
                            TurnListt.Add(new PrefsBuilderScript(Listt[Index].Listt[Counter].PrefName + "File" + Index3, PlayerPrefs.GetInt(Listt[Index].Listt[Counter].PrefName + "File" + Index3)));
                        }

                        TurnListt.Add(new PrefsBuilderScript("Checkpoint" + Listt[Index].Listt[Counter].PrefName, PlayerPrefs.GetInt("Checkpoint" + Listt[Index].Listt[Counter].PrefName)));

                        Counter++;
                    }
                }else
                {
                    Counter = 0;
                    TempListBoolers[Index] = true;
                }
                Picker = false;
                break;
            }
        }

        if (Picker)
        {
            DoneBool = true;
        }
    }
}
