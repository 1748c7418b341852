/*
 * Restores PlayerPrefs from the binary save file, then moves on from the controls splash scene.
 * Start deserializes a SaveFileBuilderClass from persistentDataPath plus "SaveFile.dat" and sets
 * Loading when that works. While Loading, Update writes the six lists back into PlayerPrefs a
 * batch at a time, one list after another, every DoBlocksEveryFrames frames. Only after all lists
 * are written, or straight away when nothing loads, does DoneCheckingM wait for the splash manager
 * to report Done and load NextScene. The object is marked DontDestroyOnLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;  
using System.Runtime.Serialization.Formatters.Binary;

public class FileGameLoaderFabScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();     
    public bool Loading;   
    public string FinalScene;
    public string NextScene;
    public int DoBlocksEveryFrames;
    /// <summary>
    /// Frame number at or after which the next batch runs; it starts at 0, so the first Update does
    /// work.
    /// </summary>
    private int FramesHolder;
    public int PrefAmountPerFrame;
    public int SlowerPrefAmountPerFrame;
    public int FasterPrefAmountPerFrame;    
    public int FramesLimitHolder;
    /// <summary>
    /// Batch size for the current tick, picked from the three PrefAmount fields by frame rate.
    /// </summary>
    public int ActAmounterCounter;
    /// <summary>
    /// Start index of the batch loop; it is reset to 0 on each tick, so a tick writes up to
    /// ActAmounterCounter entries.
    /// </summary>
    private int PerFrameBlockCounter;    
    public bool DoneGeneralList;
    public int GeneralListCounter;
    public bool DoneEnemyList;
    public int EnemyListCounter;
    public bool DoneBribeList;
    public int BribeListCounter;
    public bool DoneCoinsList;
    public int CoinsListCounter;
    public bool DoneStrings;
    public int StringsCounter;
    public bool DoneFloats;
    public int FloatsCounter;
    public SaveFileBuilderClass FileBuild;

    void Start ()
    {
        DontDestroyOnLoad(gameObject);
        if (File.Exists(Application.persistentDataPath + "SaveFile.dat"))
        { 
            BinaryFormatter formatter = new BinaryFormatter();
            Stream stream = File.Open(Application.persistentDataPath + "SaveFile.dat", FileMode.Open);
            // Any deserialization failure leaves Loading false, so the game proceeds without
            // restoring; finally closes the stream either way.
            try
            {
                FileBuild = (SaveFileBuilderClass)formatter.Deserialize(stream);
                Loading = true;
            }
            catch (System.Exception)
            {
                Loading = false;
            }
            finally
            {
                stream.Close();
            }
        }else
        {
            Loading = false;
        }      
    }
	
	void Update ()
    {
        if (!Loading)
        {
            DoneCheckingM();
        }else
        {
            PrefsLoadingM();
        }
    }

    /// <summary>
    /// Acts only in FinalScene, and only once the Controls Splash Manager's ControlsSplasher
    /// reports Done. It then parents itself to that object, sets the target frame rate to 62 and
    /// loads NextScene. Until then it is re-checked on later calls.
    /// </summary>
    private void DoneCheckingM()
    {
        if (Application.loadedLevelName == FinalScene)
        {
            if (GameObject.Find("Controls Splash Manager"))
            {
                if (GameObject.Find("Controls Splash Manager").GetComponent<ControlsSplasher>())
                {
                    if (GameObject.Find("Controls Splash Manager").GetComponent<ControlsSplasher>().CurrState == ControlsSplasher.Staters.Done)
                    {
                        transform.parent = GameObject.Find("Controls Splash Manager").transform;
                        Application.targetFrameRate = 62;
                        Application.LoadLevel(NextScene);
                    }
                }
            }
        }
    }

    private void PrefsLoadingM()
    {
        if (Time.frameCount >= FramesHolder)
        {
            PerFrameBlockCounter = 0;

            // Frame rate comes from the last frame's duration: deltaTime 0.0125 is 80 fps and
            // picks the faster amount, 0.018 is about 55.6 fps and picks the normal one, and 0.025
            // is 40 fps and picks the slower one.
            if (1f/Time.deltaTime > 60)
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

            // Only one list is processed per tick, in a fixed order; each Done flag is set by the
            // call after its list runs out.
            if (!DoneGeneralList)
            {
                ListPrefSettingM(FileBuild.GeneralList, ref DoneGeneralList, ref GeneralListCounter);
            }else
            {
                if (!DoneEnemyList)
                {
                    ListPrefSettingM(FileBuild.EnemyList, ref DoneEnemyList, ref EnemyListCounter);
                }
                else
                {
                    if (!DoneBribeList)
                    {
                        ListPrefSettingM(FileBuild.BribeList, ref DoneBribeList, ref BribeListCounter);
                    }
                    else
                    {
                        if (!DoneCoinsList)
                        {
                            ListPrefSettingM(FileBuild.CoinList, ref DoneCoinsList, ref CoinsListCounter);
                        }
                        else
                        {
                            if (!DoneStrings)
                            {
                                ListPrefSettingM(FileBuild.StringsList, ref DoneStrings, ref StringsCounter);

                            } else
                            {
                                if (!DoneFloats)
                                {
                                    ListPrefSettingM(FileBuild.FloatsList, ref DoneFloats, ref FloatsCounter);
                                }
                                else
                                {
                                    DoneCheckingM();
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
    /// Writes the next batch of entries starting at Counter, which persists between ticks through
    /// ref. A call that finds Counter already at the end writes nothing, resets Counter and sets
    /// DoneBool. So a list of 25 with batch 10 takes ticks writing 10, 10 and 5, plus a fourth to
    /// finish; an empty list finishes on its first call.
    /// </summary>
    private void ListPrefSettingM(List<PrefsBuilderScript> Listt, ref bool DoneBool, ref int Counter)
    {
        bool Loper = false;
        if (Counter < Listt.Count)
        {
            for (int Index = PerFrameBlockCounter; Index < ActAmounterCounter; Index++)
            {
                if (Counter >= Listt.Count)
                {
                    break;
                }
                PlayerPrefs.SetInt(Listt[Counter].PrefName, Listt[Counter].PrefValue);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Loper = true;
        }

        if (Loper)
        {
            DoneBool = true;
        }
    }

    /// <summary>
    /// Same batching as the int overload, writing each Title and Text with SetString.
    /// </summary>
    private void ListPrefSettingM(List <StringsBuilder> Listt, ref bool DoneBool, ref int Counter)
    {
        bool Loper = false;
        if (Counter < Listt.Count)
        {
            for (int Index = PerFrameBlockCounter; Index < ActAmounterCounter; Index++)
            {
                if (Counter >= Listt.Count)
                {
                    break;
                }
                PlayerPrefs.SetString(Listt[Counter].Title, Listt[Counter].Text);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Loper = true;
        }

        if (Loper)
        {
            DoneBool = true;
        }
    }

    /// <summary>
    /// Same batching again, writing each float under its ParamName.
    /// </summary>
    private void ListPrefSettingM(List<FloatsBuilder> Listt, ref bool DoneBool, ref int Counter)
    {
        bool Loper = false;
        if (Counter < Listt.Count)
        {
            for (int Index = PerFrameBlockCounter; Index < ActAmounterCounter; Index++)
            {
                if (Counter >= Listt.Count)
                {
                    break;
                }
                PlayerPrefs.SetFloat(Listt[Counter].ParamName, Listt[Counter].ParamValue);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Loper = true;
        }

        if (Loper)
        {
            DoneBool = true;
        }
    }
}
