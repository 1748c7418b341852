/*
 * Keeps one persistent object that owns all saved progress: templates of named strings, floats and
 * integers with their defaults, and five sets shaped like them for the running game, three save
 * slots and a checkpoint. Startup builds the templates, reads a BinaryFormatter file whose lists
 * hold the five sets back to back, repairs files shorter than five template blocks and splits
 * them; GameFileSavingM concatenates the sets again in that order. Start methods copy a set into
 * the running one, record CurrFabState and spawn a commit prefab, and RunningPrefabEnderM runs the
 * matching finisher. Saves stage PlayerPrefs, then SavingPrefabEnderM rebuilds the sets from them
 * and writes the file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// The single surviving instance is published as Database and kept across scene loads. Every method
/// works on its fields, and SaveFileInventyTurner(ref) reaches the sets through Database, which is
/// this same object once Awake has claimed it. The templates and all five sets live only here, so a
/// second instance never builds or loads anything before it destroys itself.
/// </summary>
public class GamePlayerPrefList : MonoBehaviour
{

    /// <summary>
    /// Template strings: 13 entries whose Title is a PlayerPrefs key and whose Text is the default.
    /// A Title containing "___" gets the slot number in its place when read or made running, so
    /// FileName___ becomes FileName2 for slot 2. Every stored string list is five times this
    /// length, and the finishers read entries 0, 1, 4 and 5 by position, so entries must keep their
    /// places.
    /// </summary>
    public List<StringsBuilder> StringsList = new List<StringsBuilder>();
    /// <summary>
    /// Template floats: four entries using the same "___" slot marker as the strings. Four is also
    /// the float block size in the save file, and ListFillWithPrefsM reads each ParamName from
    /// PlayerPrefs with the marker replaced by the slot number.
    /// </summary>
    public List<FloatsBuilder> FloatsList = new List<FloatsBuilder>();
    /// <summary>
    /// Template integers in fixed order, 1095 entries built by GeneralListBuildingM. Each set's
    /// GeneralList mirrors this order, and several methods read it by number, among them positions
    /// 17, 18, 21, 25 and 69, so any entry placed before those positions changes what they read.
    /// </summary>
    public List<PrefsBuilderScript> PrefList = new List<PrefsBuilderScript>();
    /// <summary>
    /// Enemy template: WorldEnemy0 to WorldEnemy499 with default 1, giving one block of 500 per set
    /// and 2500 entries in the stored enemy list.
    /// </summary>
    public List<PrefsBuilderScript> EnemiesList = new List<PrefsBuilderScript>();
    /// <summary>
    /// Bribe template for the same 500 enemies, named WorldEnemy&lt;i&gt;Bribed with default 0; it
    /// is kept as its own list and stored as its own five blocks.
    /// </summary>
    public List<PrefsBuilderScript> EnemiesBribeList = new List<PrefsBuilderScript>();
    /// <summary>
    /// Coin template: WorldPickUpCoin0 to WorldPickUpCoin3499 with default 1, so each set's coin
    /// block is 3500 long and the stored coin list 17500.
    /// </summary>
    public List<PrefsBuilderScript> CoinsList = new List<PrefsBuilderScript>();

    /// <summary>
    /// Latched true by Update on the first frame the Main Menu scene is loaded; nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool BeenToMenu;
    /// <summary>
    /// Set by the first Awake to run; any later instance finds it non-null and destroys its own
    /// object, so this keeps pointing at the object that owns the loaded sets.
    /// </summary>
    public static GamePlayerPrefList Database;
    /// <summary>
    /// The save file and the screenshot paths are plain concatenations of SaveFilePath,
    /// SaveFileName and a suffix such as ".dat" or "GlitchShot.png"; no separator is inserted
    /// between the parts.
    /// </summary>
    public string SaveFilePath;
    public string SaveFileName;
    /// <summary>
    /// Selected save slot. The switches below act only on 1, 2 and 3 and fall through to their
    /// default case for any other value. Update copies CurrentFilePref into it every frame, so a
    /// value set directly on the field lasts only until the next frame.
    /// </summary>
    public int CurrentFile;
    /// <summary>
    /// Loaded from Resources when still null; CommitRunningListM pools it and spawns it when no
    /// object with its exact name exists in the scene.
    /// </summary>
    public Component GameFeaturesFab;
    /// <summary>
    /// Overlay prefab loaded in Awake and spawned once, unless an object with its name or its clone
    /// name is already present.
    /// </summary>
    public Component BlackScreenFab;
    /// <summary>
    /// Can be assigned in the Inspector; Awake loads a default from Resources only when it is null,
    /// and spawns it once under the same name check as the overlay.
    /// </summary>
    public Component UiFab;

    /// <summary>
    /// Used only to build the enemy, bribe and coin templates. Raising either count lengthens those
    /// blocks, so an existing file then falls short of five blocks and goes through the repair step
    /// in LoadingListLoaderM.
    /// </summary>
    private int NumberOfEnemies = 500;
    private int NumberOfCoins = 3500;

    /// <summary>
    /// While InGame is true, Update keeps looking up Main Character(Clone) each frame until
    /// Character holds it.
    /// </summary>
    public bool InGame;
    public GameObject Character;
    /// <summary>
    /// Set true by the new-game setup and its finisher, and false by LoadGameStart.
    /// </summary>
    private bool Moving;

    /// <summary>
    /// Set used by the current session; start methods overwrite it through MakeRunningListM and
    /// saves rebuild it from PlayerPrefs. The file stores it first, followed by File1Lists,
    /// File2Lists, File3Lists and CheckpointLists, and the loader hands blocks back in that same
    /// order, so the order is fixed on both sides.
    /// </summary>
    public SaveFileBuilderClass RunningLists;
    public SaveFileBuilderClass File1Lists;
    public SaveFileBuilderClass File2Lists;
    public SaveFileBuilderClass File3Lists;
    public SaveFileBuilderClass CheckpointLists;

    /// <summary>
    /// Recorded by each start method before it spawns the commit prefab; RunningPrefabEnderM
    /// switches on it, so it decides which finisher runs, and it keeps its value until the next
    /// start method changes it.
    /// </summary>
    public FabbingStates CurrFabState;

    /// <summary>
    /// Helper created with the object and shared by every method; through it scene loads are
    /// requested with a filter mode and the commit, save and file-saver prefabs are spawned.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Picks the list ListFillingLoaderM splits. Inventies has no case in that switch and adds
    /// nothing; the inventory is split by the ListFillingLoaderM overloads that take no Fillers
    /// argument.
    /// </summary>
    public enum Fillers { Stringies, Floaties, Generalies, Enemies, Bribies, Coinies, Inventies};
    /// <summary>
    /// One state per way of entering the game; RunningPrefabEnderM maps each to its own finisher.
    /// </summary>
    public enum FabbingStates { NewGame, Loading, QuickLoading, CheckpointLoad };
    // Entries of a file's GeneralList read by name: 15 is TempPlayerLevel, the file's level, 1 from a new game on.
    public enum GeneralFileCounterLists { TotalGameSaves = 15 };

    private bool EnabledCreator;

    /// <summary>
    /// Renders Camera.main once into an off-screen target the size of the screen and writes it as
    /// PNG beside the save file; File.Create truncates, so each call replaces the previous shot.
    /// The camera's target is put back to null afterwards so later frames draw to the screen again.
    /// </summary>
    public void SaveScreenshotFabM()
    {
        FileStream Stream = File.Create(SaveFilePath + SaveFileName + "GlitchShot" + ".png");

        // Screen-sized target with a 24-bit depth buffer, so the scene renders with depth testing
        // as it does on screen.
        RenderTexture renderTarget = new RenderTexture(Screen.width, Screen.height, 24);
        Camera.main.targetTexture = renderTarget;

        // RGB24 without mipmaps, so the encoded PNG carries no alpha channel.
        Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        Camera.main.Render();


        // ReadPixels copies from the active render texture, so the target must become active after
        // Render and before the read.
        RenderTexture.active = renderTarget;
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // The camera target and the active texture are both cleared before the render texture is
        // destroyed, so neither still refers to it.
        Camera.main.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors
        Destroy(renderTarget);

        // EncodeToPNG works from the CPU-side pixels that ReadPixels filled, so no Apply call is
        // needed before encoding.
        byte[] PngBytes = screenshot.EncodeToPNG();
        Stream.Write(PngBytes, 0, PngBytes.Length);
        Stream.Close();
    }

    /// <summary>
    /// Reads back the PNG written by SaveScreenshotFabM. The 2×2 size is only a starting point,
    /// since LoadImage resizes the texture to the image it decodes; File.ReadAllBytes throws when
    /// no shot was ever saved.
    /// </summary>
    public Texture2D LoadScreenshotFabM()
    {
        byte[] PngBytes = File.ReadAllBytes(SaveFilePath + SaveFileName + "GlitchShot" + ".png");
        Texture2D Texturet = new Texture2D(2, 2);
        Texturet.LoadImage(PngBytes);

        return Texturet;

    }

    /// <summary>
    /// After a 0.2 second wait, flags the villain display for the main menu and asks the tracking
    /// helper to load the prologue behind a black filter.
    /// </summary>
    IEnumerator NewGameStart()
    {
        yield return new WaitForSeconds(0.2f);

        PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);
        Trackingtong.CheckIfCanLoadM("Prologue Scene", LaggedSceneLoaderScr.FiltertModes.Black);
    }

    /// <summary>
    /// After a 0.2 second wait, loads the scene stored under File&lt;n&gt;SaveScene for the current
    /// slot with Application.LoadLevel itself, not through the tracking helper, and without
    /// touching CanLoadScenes.
    /// </summary>
    public IEnumerator LoadGameStart()
    {
        yield return new WaitForSeconds(0.2f);

        Moving = false;
        Application.LoadLevel(PlayerPrefs.GetString("File" + CurrentFile + "SaveScene"));
    }

    /// <summary>
    /// Runs the whole startup once per game. The first instance claims Database, survives scene
    /// loads, builds the templates and loads the save file, resets the scene-loading PlayerPrefs
    /// flags, spawns the overlay and UI prefabs and adds FamesLockerScript; a later instance
    /// destroys its own object and skips all of it.
    /// </summary>
    void Awake()
    {
        bool NewObject = false;

        enabled = true;


        this.enabled = true;
        gameObject.SetActive(true);


        EnabledCreator = true;


        // Path and file name are set before the singleton check, so every instance holds them.
        SaveFilePath = Application.persistentDataPath;
        SaveFileName = "UnderHeroSaveFile";

        if (Database == null)
        {
            Database = this;
            DontDestroyOnLoad(gameObject);
            // The object is moved to the hierarchy root, where DontDestroyOnLoad takes effect; it
            // only keeps root objects across scene loads.
            transform.parent = null;
            NewObject = true;
        }
        else
        {
            Destroy(gameObject);
        }

        if (NewObject)
        {
            // The templates and the loaded sets exist before any prefab below is spawned.
            ListCreatingM();
            CheckGameFeaturesFabM();
            // CanLoadScenes 1 is the value each finisher also sets when it is done, CheckPointSave
            // 0 matches what GameSaveFunction writes, and the current scene name is stored under
            // LaggedToLoadScene.
            PlayerPrefs.SetInt("CanLoadScenes", 1);
            PlayerPrefs.SetInt("CheckPointSave", 0);
            PlayerPrefs.SetString("LaggedToLoadScene", Application.loadedLevelName);

            GameFeaturesFab = Resources.Load<Component>("Prefabs/Game Features");
            BlackScreenFab = Resources.Load<Component>("Prefabs/Misc Prefabs/Screen Overlayer Fab");
            if (BlackScreenFab != null)
            {
                // The overlay is spawned only when neither its prefab name nor its (Clone) name is
                // found, so a scene that already has one keeps that one.
                if (!GameObject.Find(BlackScreenFab.name) && !GameObject.Find(BlackScreenFab.name + "(Clone)"))
                {
                    ObjectPool.CreatePool(BlackScreenFab);
                    ObjectPool.Spawn(BlackScreenFab);
                }
            }


            // An Inspector-assigned UI prefab is spawned as it is; otherwise the default is loaded
            // first. Either way the same name check prevents a second copy.
            if (UiFab != null)
            {
                if (!GameObject.Find(UiFab.name) && !GameObject.Find(UiFab.name + "(Clone)"))
                {
                    ObjectPool.CreatePool(UiFab);
                    ObjectPool.Spawn(UiFab);
                }
            }
            else
            {
                UiFab = Resources.Load<Component>("Prefabs/New UI Fab");

                if (!GameObject.Find(UiFab.name) && !GameObject.Find(UiFab.name + "(Clone)"))
                {
                    ObjectPool.CreatePool(UiFab);
                    ObjectPool.Spawn(UiFab);
                }
            }

            // A stored slot outside 1 to 3, including 0 for a missing key, leaves CurrentFile at
            // its serialized value here; Update replaces it from the same key on the next frame in
            // any case.
            int CurrFilet = PlayerPrefs.GetInt("CurrentFilePref");

            if (CurrFilet == 1 || CurrFilet == 2 || CurrFilet == 3)
            {
                CurrentFile = CurrFilet;
            }

            // Adds FamesLockerScript only when the object does not carry one yet.
            if (!GetComponent<FamesLockerScript>())
            {
                gameObject.AddComponent<FamesLockerScript>();
            }

        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Builds every template in a fixed order and only then loads the save file, because loading
    /// compares stored lengths with five times each template and splits the sets using them. The
    /// templates are appended to, so a second call would double every template list.
    /// </summary>
    void ListCreatingM()
    {
        // A full collection runs before several thousand template entries are allocated.
        System.GC.Collect();

        StringsListBuildingM();
        FloatsListBuildingM();
        GeneralListBuildingM();
        EnemiesListBuildingM();
        BribesListBuildingM();
        CoinsListBuildingM();

        GameLoadingFunctionM();
    }

    /// <summary>
    /// Replaces RunningLists with a new set built by SaveFileBuilderClass's copy constructor from
    /// ToMake.
    /// </summary>
    void SetRunningListAs(SaveFileBuilderClass ToMake)
    {
        RunningLists = new SaveFileBuilderClass(ToMake);
    }

    /// <summary>
    /// Only the file's existence is checked; any existing file goes to the loader, which handles
    /// very short ones itself.
    /// </summary>
    public void GameLoadingFunctionM()
    {
        if (System.IO.File.Exists(SaveFilePath + SaveFileName + ".dat"))
        {
            LoadingListLoaderM();
        }
        else
        {
            // Without a file every set starts at the templates, and a new file is written at once
            // so the next start takes the loading branch instead.
            FirstTimeLoadFailM();
            GameFileSavingM();
        }
    }

    /// <summary>
    /// Reads the save file into NewList and splits it into the five sets. Files of 124 bytes or
    /// less are not deserialized: the sets go back to templates, the file is rewritten, and NewList
    /// stays a new empty set, so it then fails the length check below. An exception from
    /// Deserialize still closes the stream through finally and then leaves this method.
    /// </summary>
    void LoadingListLoaderM()
    {
        BinaryFormatter Formatter = new BinaryFormatter();
        // The stream is opened before the size check, so both branches must close it.
        FileStream Stream = File.Open(SaveFilePath + SaveFileName + ".dat", FileMode.Open);

        // NewList is kept as this empty set when the file is too short to deserialize.
        SaveFileBuilderClass NewList = new SaveFileBuilderClass();
        FileInfo bitecount = new FileInfo(SaveFilePath + SaveFileName + ".dat");

        if (bitecount.Length > 124)
        {
            try
            {
                // The cast throws when the file holds a different type, after finally has closed
                // the stream.
                NewList = (SaveFileBuilderClass)Formatter.Deserialize(Stream);
            }
            finally
            {
                Stream.Close();
            }
        }
        else
        {
            FirstTimeLoadFailM();
            // The stream is closed before GameFileSavingM reopens the same path with File.Create.
            Stream.Close();
            // FirstTimeLoadFailM runs first because the writer reads every set up to its template
            // length.
            GameFileSavingM();
        }

        // Each stored list must hold at least five blocks of its template: 65 strings, 20 floats,
        // 5 × 1095 = 5475 general entries, 2500 enemies, 2500 bribes and 17500 coins. One short
        // list sends every list through ListProffCheckingMethodM, and the file is rewritten from
        // the resulting sets afterwards.
        if (NewList.StringsList.Count < StringsList.Count * 5 || NewList.FloatsList.Count < FloatsList.Count * 5 ||
            NewList.GeneralList.Count < PrefList.Count * 5 || NewList.EnemyList.Count < EnemiesList.Count * 5 ||
            NewList.BribeList.Count < EnemiesBribeList.Count * 5 || NewList.CoinList.Count < CoinsList.Count * 5)
        {
            // The 5 passed here does not reach the checks: the repair method replaces BlockSize
            // with each template's length before using it.
            NewList = ListProffCheckingMethodM(NewList, 5);
            // Each split uses the stored list's own count divided by five as its block size, so
            // when the count is not a multiple of five the last entries fall outside all five
            // blocks: 67 strings give blocks of 13 and entries 65 and 66 are copied nowhere.
            ListFillingLoaderM(NewList, (NewList.StringsList.Count / 5), Fillers.Stringies); //0
            ListFillingLoaderM(NewList, (NewList.FloatsList.Count / 5), Fillers.Floaties); //1
            ListFillingLoaderM(NewList, (NewList.GeneralList.Count / 5), Fillers.Generalies); //2
            // The inventory is split from NewList's own general entries, not from the sets filled
            // just above, so its place between the general and enemy splits does not affect it.
            ListFillingLoaderM(ref NewList);
            ListFillingLoaderM(NewList, (NewList.EnemyList.Count / 5), Fillers.Enemies); //3
            ListFillingLoaderM(NewList, (NewList.BribeList.Count / 5), Fillers.Bribies); //4
            ListFillingLoaderM(NewList, (NewList.CoinList.Count / 5), Fillers.Coinies); //5
            // The repaired sets are written at once, so the file on disk matches what was just
            // loaded.
            GameFileSavingM();
        }
        else
        {
            // Stored data that is already long enough is split without changes and the file is not
            // rewritten.
            ListFillingLoaderM(NewList, (NewList.StringsList.Count / 5), Fillers.Stringies); //0
            ListFillingLoaderM(NewList, (NewList.FloatsList.Count / 5), Fillers.Floaties); //1
            ListFillingLoaderM(NewList, (NewList.GeneralList.Count / 5), Fillers.Generalies); //2
            ListFillingLoaderM(ref NewList);
            ListFillingLoaderM(NewList, (NewList.EnemyList.Count / 5), Fillers.Enemies); //3
            ListFillingLoaderM(NewList, (NewList.BribeList.Count / 5), Fillers.Bribies); //4
            ListFillingLoaderM(NewList, (NewList.CoinList.Count / 5), Fillers.Coinies); //5
        }
    }

    /// <summary>
    /// Entries are read by position elsewhere: 0 is the slot name, 1 the slot's saved scene, 4 and
    /// 5 the checkpoint scene and spawn point, so these positions must not move.
    /// </summary>
    void StringsListBuildingM()
    {
        StringsList.Add(new StringsBuilder("FileName___", "")); //0
        StringsList.Add(new StringsBuilder("File___SaveScene", "")); //1
        StringsList.Add(new StringsBuilder("PastScene", "Main Menu")); //2
        StringsList.Add(new StringsBuilder("PastSong", "")); //3
        StringsList.Add(new StringsBuilder("CheckPointScene", "")); //4
        StringsList.Add(new StringsBuilder("CheckSpawnPoint", "")); //5
        StringsList.Add(new StringsBuilder("TempChecker", "")); //6
        StringsList.Add(new StringsBuilder("TempChecker1", "")); //7
        StringsList.Add(new StringsBuilder("TempChecker2", "")); //8
        StringsList.Add(new StringsBuilder("TempChecker3", "")); //9
        StringsList.Add(new StringsBuilder("TempChecker4", "")); //10
        StringsList.Add(new StringsBuilder("TempChecker5", "")); //11
        StringsList.Add(new StringsBuilder("TempChecker6", "")); //12
    }

    /// <summary>
    /// Brings a stored set up to the templates, list by list, working on a set built from Filert
    /// with SaveFileBuilderClass's copy constructor. An empty stored list is replaced by the
    /// current five in-memory sets concatenated through its turner. Otherwise only the first block
    /// is compared with the template by name; where a name differs, a copy of the template entry is
    /// inserted at that position in all five blocks.
    /// </summary>
    SaveFileBuilderClass ListProffCheckingMethodM(SaveFileBuilderClass Filert, int BlockSize)//Use to check updates if you want
    {
        SaveFileBuilderClass Toolet = new SaveFileBuilderClass(Filert);

        // Block size is each template's length; the incoming parameter value is overwritten here.
        BlockSize = StringsList.Count;

        if (Toolet.StringsList.Count == 0)
        {
            Toolet.StringsList = SaveFileStringsTurner();
        }
        else
        {
            // The loop runs over the template's length only, so just stored indices 0 to 12, the
            // first block, are compared.
            for (int i = 0; i < StringsList.Count; i++)
            {
                if (Toolet.StringsList[i].Title != StringsList[i].Title)
                {
                    // Each insert shifts every later block right by one, so block k's position is
                    // i + k + k × BlockSize, which takes each stored block as BlockSize long. With
                    // 13 strings and a mismatch at 6 the copies go to 6, 20, 34, 48 and 62.
                    Toolet.StringsList.Insert(i, new StringsBuilder(StringsList[i]));
                    Toolet.StringsList.Insert((i + 1 + BlockSize), new StringsBuilder(StringsList[i]));
                    Toolet.StringsList.Insert((i + 2 + (BlockSize * 2)), new StringsBuilder(StringsList[i]));
                    Toolet.StringsList.Insert((i + 3 + (BlockSize * 3)), new StringsBuilder(StringsList[i]));
                    // The last position can lie past the end of the list, where Insert would
                    // throw, so the entry is appended there instead.
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.StringsList.Count)
                    {
                        Toolet.StringsList.Add(new StringsBuilder(StringsList[i]));
                    }
                    else
                    {
                        Toolet.StringsList.Insert((i + 4 + (BlockSize * 4)), new StringsBuilder(StringsList[i]));
                    }

                    // Together with the loop's own increment this resumes comparing two positions
                    // on, so template entry i + 1 is not checked against the stored list on this
                    // pass.
                    i++;
                }
            }
        }

        BlockSize = FloatsList.Count;

        if (Toolet.FloatsList.Count == 0)
        {
            Toolet.FloatsList = SaveFileFloatsTurner();
        }
        else
        {
            for (int i = 0; i < FloatsList.Count; i++)
            {
                // Floats use the same insert positions; the loop then moves on by one, so the next
                // comparison is with the stored entry that was just pushed along.
                if (Toolet.FloatsList[i].ParamName != FloatsList[i].ParamName)
                {
                    Toolet.FloatsList.Insert(i, new FloatsBuilder(FloatsList[i]));
                    Toolet.FloatsList.Insert((i + 1 + BlockSize), new FloatsBuilder(FloatsList[i]));
                    Toolet.FloatsList.Insert((i + 2 + (BlockSize * 2)), new FloatsBuilder(FloatsList[i]));
                    Toolet.FloatsList.Insert((i + 3 + (BlockSize * 3)), new FloatsBuilder(FloatsList[i]));
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.FloatsList.Count)
                    {
                        Toolet.FloatsList.Add(new FloatsBuilder(FloatsList[i]));
                    }
                    else
                    {
                        Toolet.FloatsList.Insert((i + 4 + (BlockSize * 4)), new FloatsBuilder(FloatsList[i]));
                    }
                }
            }
        }

        // General entries are matched on PrefName against the 1095 templates; a mismatch at i
        // inserts at i, i + 1096, i + 2192, i + 3288 and i + 4384.
        BlockSize = PrefList.Count;

        if (Toolet.GeneralList.Count == 0)
        {
            Toolet.GeneralList = SaveFileGeneralTurner();
        }
        else
        {
            for (int i = 0; i < PrefList.Count; i++)
            {
                if (Toolet.GeneralList[i].PrefName != PrefList[i].PrefName)
                {
                    Toolet.GeneralList.Insert(i, new PrefsBuilderScript(PrefList[i]));
                    Toolet.GeneralList.Insert((i + 1 + BlockSize), new PrefsBuilderScript(PrefList[i]));
                    Toolet.GeneralList.Insert((i + 2 + (BlockSize * 2)), new PrefsBuilderScript(PrefList[i]));
                    Toolet.GeneralList.Insert((i + 3 + (BlockSize * 3)), new PrefsBuilderScript(PrefList[i]));
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.GeneralList.Count)
                    {
                        Toolet.GeneralList.Add(new PrefsBuilderScript(PrefList[i]));
                    }
                    else
                    {
                        Toolet.GeneralList.Insert((i + 4 + (BlockSize * 4)), new PrefsBuilderScript(PrefList[i]));
                    }
                }
            }
        }

        // Enemy blocks are 500 long: a mismatch at i inserts at i, i + 501, i + 1002, i + 1503 and
        // i + 2004.
        BlockSize = EnemiesList.Count;

        if (Toolet.EnemyList.Count == 0)
        {
            Toolet.EnemyList = SaveFileEnemiesTurner();
        }
        else
        {
            for (int i = 0; i < EnemiesList.Count; i++)
            {
                if (Toolet.EnemyList[i].PrefName != EnemiesList[i].PrefName)
                {
                    Toolet.EnemyList.Insert(i, new PrefsBuilderScript(EnemiesList[i]));
                    Toolet.EnemyList.Insert((i + 1 + BlockSize), new PrefsBuilderScript(EnemiesList[i]));
                    Toolet.EnemyList.Insert((i + 2 + (BlockSize * 2)), new PrefsBuilderScript(EnemiesList[i]));
                    Toolet.EnemyList.Insert((i + 3 + (BlockSize * 3)), new PrefsBuilderScript(EnemiesList[i]));
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.EnemyList.Count)
                    {
                        Toolet.EnemyList.Add(new PrefsBuilderScript(EnemiesList[i]));
                    }
                    else
                    {
                        Toolet.EnemyList.Insert((i + 4 + (BlockSize * 4)), new PrefsBuilderScript(EnemiesList[i]));
                    }
                }
            }
        }

        // Bribes repeat the enemy pattern with their own 500-entry template and names.
        BlockSize = EnemiesBribeList.Count;

        if (Toolet.BribeList.Count == 0)
        {
            Toolet.BribeList = SaveFileBribeTurner();
        }
        else
        {
            for (int i = 0; i < EnemiesBribeList.Count; i++)
            {
                if (Toolet.BribeList[i].PrefName != EnemiesBribeList[i].PrefName)
                {
                    Toolet.BribeList.Insert(i, new PrefsBuilderScript(EnemiesBribeList[i]));
                    Toolet.BribeList.Insert((i + 1 + BlockSize), new PrefsBuilderScript(EnemiesBribeList[i]));
                    Toolet.BribeList.Insert((i + 2 + (BlockSize * 2)), new PrefsBuilderScript(EnemiesBribeList[i]));
                    Toolet.BribeList.Insert((i + 3 + (BlockSize * 3)), new PrefsBuilderScript(EnemiesBribeList[i]));
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.BribeList.Count)
                    {
                        Toolet.BribeList.Add(new PrefsBuilderScript(EnemiesBribeList[i]));
                    }
                    else
                    {
                        Toolet.BribeList.Insert((i + 4 + (BlockSize * 4)), new PrefsBuilderScript(EnemiesBribeList[i]));
                    }
                }
            }
        }

        // Coins use blocks of 3500, the largest list, so each insert shifts every later entry of a
        // list up to 17500 long.
        BlockSize = CoinsList.Count;

        if (Toolet.CoinList.Count == 0)
        {
            Toolet.CoinList = SaveFileCoinsTurner();
        }
        else
        {
            for (int i = 0; i < CoinsList.Count; i++)
            {
                if (Toolet.CoinList[i].PrefName != CoinsList[i].PrefName)
                {
                    Toolet.CoinList.Insert(i, new PrefsBuilderScript(CoinsList[i]));
                    Toolet.CoinList.Insert((i + 1 + BlockSize), new PrefsBuilderScript(CoinsList[i]));
                    Toolet.CoinList.Insert((i + 2 + (BlockSize * 2)), new PrefsBuilderScript(CoinsList[i]));
                    Toolet.CoinList.Insert((i + 3 + (BlockSize * 3)), new PrefsBuilderScript(CoinsList[i]));
                    if ((i + 4 + (BlockSize * 4)) >= Toolet.CoinList.Count)
                    {
                        Toolet.CoinList.Add(new PrefsBuilderScript(CoinsList[i]));
                    }
                    else
                    {
                        Toolet.CoinList.Insert((i + 4 + (BlockSize * 4)), new PrefsBuilderScript(CoinsList[i]));
                    }
                }
            }
        }

        // The caller splits the returned set with block sizes taken from its counts divided by
        // five.
        return Toolet;
    }

    /// <summary>
    /// Appends copies of one stored list to the matching list of the five sets by position: [0, B)
    /// to the running set, [B, 2B) to file 1, then file 2, file 3 and the checkpoint. Target lists
    /// are not cleared first, so whatever they already hold stays in front of the copies; indices
    /// from 5B on are skipped.
    /// </summary>
    void ListFillingLoaderM(SaveFileBuilderClass Filert, int BlockSize, Fillers FillType)
    {
        switch (FillType)
        {
            case Fillers.Stringies:
                for (int i = 0; i < Filert.StringsList.Count; i++)
                {
                    // With B = 4 floats, index 9 falls in [8, 12) and is copied into File2Lists.
                    if (i < BlockSize)
                    {
                        RunningLists.StringsList.Add(new StringsBuilder(Filert.StringsList[i]));
                    }
                    else if (i >= BlockSize && i < (BlockSize * 2))
                    {
                        File1Lists.StringsList.Add(new StringsBuilder(Filert.StringsList[i]));
                    }
                    else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                    {
                        File2Lists.StringsList.Add(new StringsBuilder(Filert.StringsList[i]));
                    }
                    else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                    {
                        File3Lists.StringsList.Add(new StringsBuilder(Filert.StringsList[i]));
                    }
                    else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                    {
                        CheckpointLists.StringsList.Add(new StringsBuilder(Filert.StringsList[i]));
                    }
                }
                break;
            case Fillers.Floaties:
                for (int i = 0; i < Filert.FloatsList.Count; i++)
                {
                    if (i < BlockSize)
                    {
                        RunningLists.FloatsList.Add(new FloatsBuilder(Filert.FloatsList[i]));
                    }
                    else if (i >= BlockSize && i < (BlockSize * 2))
                    {
                        File1Lists.FloatsList.Add(new FloatsBuilder(Filert.FloatsList[i]));
                    }
                    else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                    {
                        File2Lists.FloatsList.Add(new FloatsBuilder(Filert.FloatsList[i]));
                    }
                    else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                    {
                        File3Lists.FloatsList.Add(new FloatsBuilder(Filert.FloatsList[i]));
                    }
                    else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                    {
                        CheckpointLists.FloatsList.Add(new FloatsBuilder(Filert.FloatsList[i]));
                    }
                }
                break;
            // The integer lists share this branch; TestList then refers to the stored list chosen
            // by the inner switch.
            default:
                List<PrefsBuilderScript> TestList = new List<PrefsBuilderScript>();
                switch (FillType)
                {
                    case Fillers.Generalies:
                        TestList = Filert.GeneralList;
                        for (int i = 0; i < TestList.Count; i++)
                        {
                            if (i < BlockSize)
                            {
                                RunningLists.GeneralList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= BlockSize && i < (BlockSize * 2))
                            {
                                File1Lists.GeneralList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                            {
                                File2Lists.GeneralList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                            {
                                File3Lists.GeneralList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                            {
                                CheckpointLists.GeneralList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                        }
                        break;
                    case Fillers.Enemies:
                        TestList = Filert.EnemyList;
                        for (int i = 0; i < TestList.Count; i++)
                        {
                            if (i < BlockSize)
                            {
                                RunningLists.EnemyList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= BlockSize && i < (BlockSize * 2))
                            {
                                File1Lists.EnemyList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                            {
                                File2Lists.EnemyList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                            {
                                File3Lists.EnemyList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                            {
                                CheckpointLists.EnemyList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                        }
                        break;
                    case Fillers.Bribies:
                        TestList = Filert.BribeList;
                        for (int i = 0; i < TestList.Count; i++)
                        {
                            if (i < BlockSize)
                            {
                                RunningLists.BribeList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= BlockSize && i < (BlockSize * 2))
                            {
                                File1Lists.BribeList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                            {
                                File2Lists.BribeList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                            {
                                File3Lists.BribeList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                            {
                                CheckpointLists.BribeList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                        }
                        break;
                    case Fillers.Coinies:
                        TestList = Filert.CoinList;
                        for (int i = 0; i < TestList.Count; i++)
                        {
                            if (i < BlockSize)
                            {
                                RunningLists.CoinList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= BlockSize && i < (BlockSize * 2))
                            {
                                File1Lists.CoinList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 2) && i < (BlockSize * 3))
                            {
                                File2Lists.CoinList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 3) && i < (BlockSize * 4))
                            {
                                File3Lists.CoinList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                            else if (i >= (BlockSize * 4) && i < (BlockSize * 5))
                            {
                                CheckpointLists.CoinList.Add(new PrefsBuilderScript(TestList[i]));
                            }
                        }
                        break;
                    // Stringies and Floaties are handled above; Inventies lands here and adds
                    // nothing.
                    default:
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Splits the packed inventory among the five sets. Each set's length is general entry 25 of
    /// its block, at 25, 25 + G/5, 25 + 2G/5 and so on for stored general count G; with 5475
    /// entries that is 25, 1120, 2215, 3310 and 4405. One cursor walks the list, so segments must
    /// be in set order. Counts 4, 0, 2, 0, 0 over six entries give the running set slots 0 to 3 and
    /// file 2 slots 4 and 5.
    /// </summary>
    void ListFillingLoaderM(ref SaveFileBuilderClass Filert)
    {
        int SizeSlot = 0;
        // Zero or a negative count adds nothing to that set.
        int Filling = Filert.GeneralList[25].PrefValue;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                // Once the cursor passes the end of the stored inventory, the loop still runs its
                // full count but adds nothing more.
                if (SizeSlot <= (Filert.InventList.Count - 1))
                {
                    RunningLists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                    SizeSlot++;
                }
            }
        }
        // G/5 is integer division of the whole stored general list, the same offset
        // SaveFileInventyTurner used when it wrote the counts.
        Filling = Filert.GeneralList[25+ (Filert.GeneralList.Count / 5)].PrefValue;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                if (SizeSlot <= (Filert.InventList.Count - 1))
                {
                    File1Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                    SizeSlot++;
                }
            }
        }
        Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5)*2)].PrefValue;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                if (SizeSlot <= (Filert.InventList.Count - 1))
                {
                    File2Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                    SizeSlot++;
                }
            }
        }
        Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5) * 3)].PrefValue;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                if (SizeSlot <= (Filert.InventList.Count - 1))
                {
                    File3Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                    SizeSlot++;
                }
            }
        }
        // The checkpoint segment comes last and takes up to its count from whatever the four
        // earlier segments left.
        Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5) * 4)].PrefValue;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                if (SizeSlot <= (Filert.InventList.Count - 1))
                {
                    CheckpointLists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                    SizeSlot++;
                }
            }
        }
    }

    /// <summary>
    /// Same split as the ref overload, except that an empty stored inventory returns at once
    /// without reading any general counts.
    /// </summary>
    void ListFillingLoaderM(SaveFileBuilderClass Filert)
    {
        if (Filert.InventList.Count > 0)
        {
            int SizeSlot = 0;
            int Filling = Filert.GeneralList[25].PrefValue;

            if (Filling > 0)
            {
                for (int i = 0; i < Filling; i++)
                {
                    if (SizeSlot <= (Filert.InventList.Count - 1))
                    {
                        RunningLists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                        SizeSlot++;
                    }
                }
            }
            Filling = Filert.GeneralList[25 + (Filert.GeneralList.Count / 5)].PrefValue;

            if (Filling > 0)
            {
                for (int i = 0; i < Filling; i++)
                {
                    if (SizeSlot <= (Filert.InventList.Count - 1))
                    {
                        File1Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                        SizeSlot++;
                    }
                }
            }
            Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5) * 2)].PrefValue;

            if (Filling > 0)
            {
                for (int i = 0; i < Filling; i++)
                {
                    if (SizeSlot <= (Filert.InventList.Count - 1))
                    {
                        File2Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                        SizeSlot++;
                    }
                }
            }
            Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5) * 3)].PrefValue;

            if (Filling > 0)
            {
                for (int i = 0; i < Filling; i++)
                {
                    if (SizeSlot <= (Filert.InventList.Count - 1))
                    {
                        File3Lists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                        SizeSlot++;
                    }
                }
            }
            Filling = Filert.GeneralList[25 + ((Filert.GeneralList.Count / 5) * 4)].PrefValue;

            if (Filling > 0)
            {
                for (int i = 0; i < Filling; i++)
                {
                    if (SizeSlot <= (Filert.InventList.Count - 1))
                    {
                        CheckpointLists.InventList.Add(new PrefsBuilderScript(Filert.InventList[SizeSlot]));
                        SizeSlot++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets all five sets to new copies of the templates through ListFillWithBaseM, which leaves
    /// every inventory list as it was.
    /// </summary>
    void FirstTimeLoadFailM()
    {
        ListFillWithBaseM(ref RunningLists);
        ListFillWithBaseM(ref File1Lists);
        ListFillWithBaseM(ref File2Lists);
        ListFillWithBaseM(ref File3Lists);
        ListFillWithBaseM(ref CheckpointLists);
    }

    /// <summary>
    /// Writes the save file like GameFileSavingM but takes the inventory from PlayerPrefs through
    /// the non-ref SaveFileInventyTurner, not from the in-memory sets. An existing file is deleted
    /// and then opened with OpenOrCreate, which creates it again, so both branches write the same
    /// content.
    /// </summary>
    public void GameFileSaving2M()
    {
        BinaryFormatter Formatter = new BinaryFormatter();
        FileStream Stream;
        SaveFileBuilderClass SaveList;

        if (System.IO.File.Exists(SaveFilePath + SaveFileName + ".dat"))
        {
            System.IO.File.Delete(SaveFilePath + SaveFileName + ".dat");
            Stream = File.Open(SaveFilePath + SaveFileName + ".dat", FileMode.OpenOrCreate);
            SaveList = new SaveFileBuilderClass();
            SaveList.StringsList = SaveFileStringsTurner();
            SaveList.FloatsList = SaveFileFloatsTurner();
            SaveList.GeneralList = SaveFileGeneralTurner();
            // The inventory follows GeneralList because the turner reads its count keys from the
            // general entries at 25 + k × G/5 of the list just assigned.
            SaveList.InventList = SaveFileInventyTurner(SaveList);
            SaveList.EnemyList = SaveFileEnemiesTurner();
            SaveList.BribeList = SaveFileBribeTurner();
            SaveList.CoinList = SaveFileCoinsTurner();

            Formatter.Serialize(Stream, SaveList);
            Stream.Close();
        }
        else
        {
            Stream = File.Create(SaveFilePath + SaveFileName + ".dat");
            SaveList = new SaveFileBuilderClass();
            SaveList.StringsList = SaveFileStringsTurner();
            SaveList.FloatsList = SaveFileFloatsTurner();
            SaveList.GeneralList = SaveFileGeneralTurner();
            SaveList.InventList = SaveFileInventyTurner(SaveList);
            SaveList.EnemyList = SaveFileEnemiesTurner();
            SaveList.BribeList = SaveFileBribeTurner();
            SaveList.CoinList = SaveFileCoinsTurner();

            Formatter.Serialize(Stream, SaveList);
            Stream.Close();
        }
    }

    /// <summary>
    /// Main save writer: File.Create truncates the old file, each list type is the five sets
    /// concatenated in the order running, file 1, file 2, file 3, checkpoint, and the whole set is
    /// serialized with BinaryFormatter. LoadingListLoaderM reads back exactly this layout.
    /// </summary>
    public void GameFileSavingM()
    {
        BinaryFormatter Formatter = new BinaryFormatter();
        FileStream Stream = File.Create(SaveFilePath + SaveFileName + ".dat");
        SaveFileBuilderClass SaveList = new SaveFileBuilderClass();

        SaveList.StringsList = SaveFileStringsTurner();
        SaveList.FloatsList = SaveFileFloatsTurner();
        // GeneralList must be assigned before the inventory, since the inventory turner writes
        // each set's slot count into it.
        SaveList.GeneralList = SaveFileGeneralTurner();
        // The general list holds the same entry objects as the sets, so the counts written by the
        // turner also land in general entry 25 of each in-memory set.
        SaveList.InventList = SaveFileInventyTurner(ref SaveList);
        SaveList.EnemyList = SaveFileEnemiesTurner();
        SaveList.BribeList = SaveFileBribeTurner();
        SaveList.CoinList = SaveFileCoinsTurner();

        Formatter.Serialize(Stream, SaveList);
        Stream.Close();
    }

    /// <summary>
    /// Packs the five inventories into one list, set by set, and stores each set's length at
    /// general entry 25 of its block, renaming that entry TempInventorySlots. Slot names restart at
    /// TempInventorySlot0 in every set, so names repeat and only position tells the sets apart.
    /// With 4 running items and 3 in file 1, the counts land at 25 and 1120 and the list holds
    /// seven entries.
    /// </summary>
    List<PrefsBuilderScript> SaveFileInventyTurner(ref SaveFileBuilderClass Buildt)
    {
        List<PrefsBuilderScript> InventList = new List<PrefsBuilderScript>();
        // The sets are read through Database, the same object as this once Awake has claimed it.
        int Filling = Database.RunningLists.InventList.Count;

        // The rename ties the slot to the TempInventorySlots name whatever name the stored entry
        // had.
        Buildt.GeneralList[25].PrefName = "TempInventorySlots";
        Buildt.GeneralList[25].PrefValue = Filling;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                // Only PrefValue is kept; each packed entry gets a new name from its position
                // within its set.
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, Database.RunningLists.InventList[i].PrefValue));
            }
        }

        Filling = Database.File1Lists.InventList.Count;
        Buildt.GeneralList[25 + (Buildt.GeneralList.Count / 5)].PrefName = "TempInventorySlots";
        Buildt.GeneralList[25 + (Buildt.GeneralList.Count / 5)].PrefValue = Filling;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, Database.File1Lists.InventList[i].PrefValue));
            }
        }

        Filling = Database.File2Lists.InventList.Count;
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5)*2)].PrefName = "TempInventorySlots";
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 2)].PrefValue = Filling;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, Database.File2Lists.InventList[i].PrefValue));
            }
        }

        Filling = Database.File3Lists.InventList.Count;
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 3)].PrefName = "TempInventorySlots";
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 3)].PrefValue = Filling;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, Database.File3Lists.InventList[i].PrefValue));
            }
        }

        Filling = Database.CheckpointLists.InventList.Count;
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 4)].PrefName = "TempInventorySlots";
        Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 4)].PrefValue = Filling;

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, Database.CheckpointLists.InventList[i].PrefValue));
            }
        }

        return InventList;
    }

    /// <summary>
    /// Builds the packed inventory from PlayerPrefs. Each block's count is read from the key named
    /// by its general entry 25; slots come from TempInventorySlot&lt;i&gt; for the running set,
    /// TempInventorySlot&lt;i&gt;File&lt;k&gt; for slots 1 to 3, and CheckInventorySlot&lt;i&gt;
    /// for the checkpoint, whose entries are still named TempInventorySlot&lt;i&gt;. No counts are
    /// written back into the general list.
    /// </summary>
    List<PrefsBuilderScript> SaveFileInventyTurner(SaveFileBuilderClass Buildt)
    {
        List<PrefsBuilderScript> InventList = new List<PrefsBuilderScript>();
        // A count key that was never written reads as 0, and that block contributes no slots.
        int Filling = PlayerPrefs.GetInt(Buildt.GeneralList[25].PrefName);

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, PlayerPrefs.GetInt("TempInventorySlot" + i)));
            }
        }

        Filling = PlayerPrefs.GetInt(Buildt.GeneralList[25 + (Buildt.GeneralList.Count / 5)].PrefName);

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i + "File" + 1, PlayerPrefs.GetInt("TempInventorySlot" + i + "File" + 1)));
            }
        }

        Filling = PlayerPrefs.GetInt(Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 2)].PrefName);

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i + "File" + 2, PlayerPrefs.GetInt("TempInventorySlot" + i + "File" + 2)));
            }
        }

        Filling = PlayerPrefs.GetInt(Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 3)].PrefName);

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i + "File" + 3, PlayerPrefs.GetInt("TempInventorySlot" + i + "File" + 3)));
            }
        }

        Filling = PlayerPrefs.GetInt(Buildt.GeneralList[25 + ((Buildt.GeneralList.Count / 5) * 4)].PrefName);

        if (Filling > 0)
        {
            for (int i = 0; i < Filling; i++)
            {
                // The value comes from the CheckInventorySlot key while the entry keeps the
                // TempInventorySlot name.
                InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i , PlayerPrefs.GetInt("CheckInventorySlot" + i)));
            }
        }

        return InventList;
    }

    /// <summary>
    /// Concatenates the five sets' coin lists, each read up to the template's 3500 entries. A set
    /// shorter than that throws from the indexer, and entries past the template length are not
    /// saved. The entries themselves are added, not copies.
    /// </summary>
    List<PrefsBuilderScript> SaveFileCoinsTurner()
    {
        List<PrefsBuilderScript> CoinList = new List<PrefsBuilderScript>();

        for (int i = 0; i < CoinsList.Count; i++)
        {
            CoinList.Add(RunningLists.CoinList[i]);
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            CoinList.Add(File1Lists.CoinList[i]);
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            CoinList.Add(File2Lists.CoinList[i]);
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            CoinList.Add(File3Lists.CoinList[i]);
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            CoinList.Add(CheckpointLists.CoinList[i]);
        }

        return CoinList;
    }

    /// <summary>
    /// Same five-block layout for bribes, 500 per set, read back by the Fillers.Bribies split.
    /// </summary>
    List<PrefsBuilderScript> SaveFileBribeTurner()
    {
        List<PrefsBuilderScript> BribeList = new List<PrefsBuilderScript>();

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            BribeList.Add(RunningLists.BribeList[i]);
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            BribeList.Add(File1Lists.BribeList[i]);
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            BribeList.Add(File2Lists.BribeList[i]);
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            BribeList.Add(File3Lists.BribeList[i]);
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            BribeList.Add(CheckpointLists.BribeList[i]);
        }

        return BribeList;
    }

    /// <summary>
    /// Same layout for enemies, 500 per set; the Fillers.Enemies split reads these blocks back in
    /// the same order.
    /// </summary>
    List<PrefsBuilderScript> SaveFileEnemiesTurner()
    {
        List<PrefsBuilderScript> EnemyList = new List<PrefsBuilderScript>();

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            EnemyList.Add(RunningLists.EnemyList[i]);
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            EnemyList.Add(File1Lists.EnemyList[i]);
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            EnemyList.Add(File2Lists.EnemyList[i]);
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            EnemyList.Add(File3Lists.EnemyList[i]);
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            EnemyList.Add(CheckpointLists.EnemyList[i]);
        }

        return EnemyList;
    }

    /// <summary>
    /// General blocks of 1095 per set. GameFileSavingM's inventory turner writes into this list
    /// afterwards, so it must be built first.
    /// </summary>
    List<PrefsBuilderScript> SaveFileGeneralTurner()
    {
        List<PrefsBuilderScript> GeneralList = new List<PrefsBuilderScript>();

        for (int i = 0; i < PrefList.Count; i++)
        {
            GeneralList.Add(RunningLists.GeneralList[i]);
        }

        for (int i = 0; i < PrefList.Count; i++)
        {
            GeneralList.Add(File1Lists.GeneralList[i]);
        }

        for (int i = 0; i < PrefList.Count; i++)
        {
            GeneralList.Add(File2Lists.GeneralList[i]);
        }

        for (int i = 0; i < PrefList.Count; i++)
        {
            GeneralList.Add(File3Lists.GeneralList[i]);
        }

        for (int i = 0; i < PrefList.Count; i++)
        {
            GeneralList.Add(CheckpointLists.GeneralList[i]);
        }

        return GeneralList;
    }

    /// <summary>
    /// Float blocks of four per set, stored with whatever ParamName each set holds.
    /// </summary>
    List<FloatsBuilder> SaveFileFloatsTurner()
    {
        List<FloatsBuilder> FloatList = new List<FloatsBuilder>();

        for (int i = 0; i < FloatsList.Count; i++)
        {
            FloatList.Add(RunningLists.FloatsList[i]);
        }

        for (int i = 0; i < FloatsList.Count; i++)
        {
            FloatList.Add(File1Lists.FloatsList[i]);
        }

        for (int i = 0; i < FloatsList.Count; i++)
        {
            FloatList.Add(File2Lists.FloatsList[i]);
        }

        for (int i = 0; i < FloatsList.Count; i++)
        {
            FloatList.Add(File3Lists.FloatsList[i]);
        }

        for (int i = 0; i < FloatsList.Count; i++)
        {
            FloatList.Add(CheckpointLists.FloatsList[i]);
        }

        return FloatList;
    }

    /// <summary>
    /// String blocks of 13 per set; titles are saved as they stand in each set, "___" included
    /// where no rename has happened.
    /// </summary>
    List<StringsBuilder> SaveFileStringsTurner()
    {
        List<StringsBuilder> StringList = new List<StringsBuilder>();

        for (int i = 0; i < StringsList.Count; i++)
        {
            StringList.Add(RunningLists.StringsList[i]);
        }

        for (int i = 0; i < StringsList.Count; i++)
        {
            StringList.Add(File1Lists.StringsList[i]);
        }

        for (int i = 0; i < StringsList.Count; i++)
        {
            StringList.Add(File2Lists.StringsList[i]);
        }

        for (int i = 0; i < StringsList.Count; i++)
        {
            StringList.Add(File3Lists.StringsList[i]);
        }

        for (int i = 0; i < StringsList.Count; i++)
        {
            StringList.Add(CheckpointLists.StringsList[i]);
        }

        return StringList;
    }

    /// <summary>
    /// Hand-off after a start method has filled RunningLists: loads the game-features prefab if
    /// needed, spawns it through the pool when no object of that name is found, then asks the
    /// helper to spawn the running-list commit prefab. In the main menu the commit prefab's
    /// per-frame amounts, frame limit and block spacing are set to fixed values.
    /// </summary>
    public void CommitRunningListM()
    {
        CheckGameFeaturesFabM();

        // Presence is checked by the exact prefab name.
        if (!GameObject.Find(GameFeaturesFab.name))
        {
            ObjectPool.CreatePool(GameFeaturesFab);
            ObjectPool.Spawn(GameFeaturesFab);
        }

        // The commit prefab is spawned after the game-features object exists.
        Trackingtong.SpawnRunningCommiterFab();

        if (Application.loadedLevelName == "Main Menu")
        {
            // Each value is set through a separate lookup of the spawned commit prefab.
            Trackingtong.FindRunningCommiterFab().GetComponent<RunningListCommiterFabScr>().SlowerPrefAmountPerFrame = 32;
            Trackingtong.FindRunningCommiterFab().GetComponent<RunningListCommiterFabScr>().FasterPrefAmountPerFrame = 32;
            Trackingtong.FindRunningCommiterFab().GetComponent<RunningListCommiterFabScr>().FramesLimitHolder = 32;
            Trackingtong.FindRunningCommiterFab().GetComponent<RunningListCommiterFabScr>().PrefAmountPerFrame = 32;
            Trackingtong.FindRunningCommiterFab().GetComponent<RunningListCommiterFabScr>().DoBlocksEveryFrames = 1;
        }
    }

    /// <summary>
    /// Loads and pools the game-features prefab the first time it is needed; later calls find the
    /// field set and do nothing.
    /// </summary>
    void CheckGameFeaturesFabM()
    {
        if (GameFeaturesFab == null)
        {
            GameFeaturesFab = Resources.Load<Component>("Prefabs/Game Features");
            ObjectPool.CreatePool(GameFeaturesFab);
        }
    }

    /// <summary>
    /// Replaces RunningLists with copies of Builder's lists made by each entry type's copy
    /// constructor. Titles still holding "___" are renamed on Builder itself before copying, so the
    /// source set keeps the slot number too: FileName___ with slot 2 becomes FileName2 in Builder
    /// and in the running set. General, enemy, bribe, coin and inventory entries are copied
    /// unchanged.
    /// </summary>
    public void MakeRunningListM(SaveFileBuilderClass Builder)
    {
        RunningLists = new SaveFileBuilderClass();
        // The new set's lists are cleared so only Builder's entries end up in them.
        RunningLists.StringsList.Clear();
        RunningLists.FloatsList.Clear();
        RunningLists.GeneralList.Clear();
        RunningLists.InventList.Clear();
        RunningLists.EnemyList.Clear();
        RunningLists.BribeList.Clear();
        RunningLists.CoinList.Clear();


        for (int i = 0; i < Builder.StringsList.Count; i++)
        {
            // Titles whose marker was already replaced by an earlier call are copied as they are.
            if (Builder.StringsList[i].Title.Contains("___"))
            {
                Builder.StringsList[i].Title = Builder.StringsList[i].Title.Replace("___", CurrentFile.ToString());
            }

            RunningLists.StringsList.Add(new StringsBuilder(Builder.StringsList[i]));
        }

        for (int i = 0; i < Builder.FloatsList.Count; i++)
        {
            if (Builder.FloatsList[i].ParamName.Contains("___"))
            {
                Builder.FloatsList[i].ParamName = Builder.FloatsList[i].ParamName.Replace("___", CurrentFile.ToString());
            }

            RunningLists.FloatsList.Add(new FloatsBuilder(Builder.FloatsList[i]));
        }

        for (int i = 0; i < Builder.GeneralList.Count; i++)
        {
            RunningLists.GeneralList.Add(new PrefsBuilderScript(Builder.GeneralList[i]));
        }

        // An empty inventory in Builder leaves the running inventory empty.
        if (Builder.InventList.Count > 0)
        {
            for (int i = 0; i < Builder.InventList.Count; i++)
            {
                RunningLists.InventList.Add(new PrefsBuilderScript(Builder.InventList[i]));
            }
        }


        for (int i = 0; i < Builder.EnemyList.Count; i++)
        {
            RunningLists.EnemyList.Add(new PrefsBuilderScript(Builder.EnemyList[i]));
        }

        for (int i = 0; i < Builder.BribeList.Count; i++)
        {
            RunningLists.BribeList.Add(new PrefsBuilderScript(Builder.BribeList[i]));
        }

        for (int i = 0; i < Builder.CoinList.Count; i++)
        {
            RunningLists.CoinList.Add(new PrefsBuilderScript(Builder.CoinList[i]));
        }
    }

    /// <summary>
    /// Runs the finisher matching how the game was entered. CurrFabState is not reset afterwards,
    /// so a second call runs the same finisher again.
    /// </summary>
    public void RunningPrefabEnderM()
    {
        switch (CurrFabState)
        {
            case FabbingStates.NewGame:
                NewGameFabEnderM();
                break;
            case FabbingStates.Loading:
                LoadGameFabEnderM();
                break;
            case FabbingStates.QuickLoading:
                QuickLoadGameFabEnderM();
                break;
            case FabbingStates.CheckpointLoad:
                CheckLoadGameFabEnderM();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Prepares a new game in the current slot: closes scene loading, requests the prologue, resets
    /// the running set to the templates, names the slot from the main menu's input, gives the
    /// starting inventory and money, and spawns the commit prefab. A Menu Manager object with
    /// MainMenuScript must exist, or the name lookup throws.
    /// </summary>
    public void SettingPrefForNewGame()
    {
        PlayerPrefs.SetInt("CanLoadScenes", 0);

        Trackingtong.CheckIfCanLoadM("Prologue Scene", LaggedSceneLoaderScr.FiltertModes.Black);

        Application.backgroundLoadingPriority = ThreadPriority.Low;

        // Only the running set is reset; the slot and checkpoint sets keep their contents apart
        // from the name set below.
        ListFillWithBaseM(ref RunningLists);

        CurrFabState = FabbingStates.NewGame;

        string ToBeName = GameObject.Find("Menu Manager").GetComponent<MainMenuScript>().NameInput;

        PlayerPrefs.SetString("FileName" + CurrentFile, ToBeName);
        // The running and checkpoint sets take the numbered title directly; a slot set gets its
        // fixed title only for slots 1 to 3, and any other slot number leaves all three slot sets
        // unnamed.
        RunningLists.StringsList[0].Title = "FileName" + CurrentFile;
        RunningLists.StringsList[0].Text = ToBeName;

        CheckpointLists.StringsList[0].Title = "FileName" + CurrentFile;
        CheckpointLists.StringsList[0].Text = ToBeName;

        switch (CurrentFile)
        {
            case 1:
                File1Lists.StringsList[0].Title = "FileName1";
                File1Lists.StringsList[0].Text = ToBeName;
                break;
            case 2:
                File2Lists.StringsList[0].Title = "FileName2";
                File2Lists.StringsList[0].Text = ToBeName;
                break;
            case 3:
                File3Lists.StringsList[0].Title = "FileName3";
                File3Lists.StringsList[0].Text = ToBeName;
                break;
            default:

                break;
        }

        // The starting inventory goes into the running set and, with its count of 4 under
        // TempInventorySlots, into the bare PlayerPrefs keys.
        RunningLists.InventList.Clear();
        RunningLists.InventList.Add(new PrefsBuilderScript("TempInventorySlot0", 62));//Elisario
        RunningLists.InventList.Add(new PrefsBuilderScript("TempInventorySlot1", 41));//Shield 1
        RunningLists.InventList.Add(new PrefsBuilderScript("TempInventorySlot2", 42));//Slingshot
        RunningLists.InventList.Add(new PrefsBuilderScript("TempInventorySlot3", 45));//Sword

        PlayerPrefs.SetInt("TempInventorySlots", 4);
        PlayerPrefs.SetInt("TempInventorySlot0", 62);//Elisario
        PlayerPrefs.SetInt("TempInventorySlot1", 41);//Shield 1
        PlayerPrefs.SetInt("TempInventorySlot2", 42);//Slingshot
        PlayerPrefs.SetInt("TempInventorySlot3", 45);//Sword

        PlayerPrefs.SetString("PastScene", "Main Menu");
        // Position 21 is TempPlayerMoney in the general template.
        RunningLists.GeneralList[21].PrefValue =  10;
        PlayerPrefs.SetInt("TempPlayerMoney", 10);

        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);

        Physics.gravity = new Vector3(0, -0.92f, 0);

        Moving = true;

        PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);

        // CanLoadScenes stays 0 here; NewGameFabEnderM sets it back to 1.
        CommitRunningListM();

        // Background loading was lowered to Low for this setup and returns to Normal at the end.
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
    }

    /// <summary>
    /// Finisher for NewGame: repeats the naming and the PlayerPrefs inventory, writes
    /// TempPlayerMoney 5 to PlayerPrefs, writes the save file so the new slot is on disk, and
    /// reopens scene loading. It looks up the Menu Manager again, so that object must still exist
    /// when it runs.
    /// </summary>
    void NewGameFabEnderM()
    {
        string ToBeName = GameObject.Find("Menu Manager").GetComponent<MainMenuScript>().NameInput;

        PlayerPrefs.SetString("FileName" + CurrentFile, ToBeName);
        RunningLists.StringsList[0].Title = "FileName" + CurrentFile;
        RunningLists.StringsList[0].Text = ToBeName;

        CheckpointLists.StringsList[0].Title = "FileName" + CurrentFile;
        CheckpointLists.StringsList[0].Text = ToBeName;

        switch (CurrentFile)
        {
            case 1:
                File1Lists.StringsList[0].Title = "FileName1";
                File1Lists.StringsList[0].Text = ToBeName;
                break;
            case 2:
                File2Lists.StringsList[0].Title = "FileName2";
                File2Lists.StringsList[0].Text = ToBeName;
                break;
            case 3:
                File3Lists.StringsList[0].Title = "FileName3";
                File3Lists.StringsList[0].Text = ToBeName;
                break;
            default:

                break;
        }

        PlayerPrefs.SetInt("TempInventorySlots", 4);
        PlayerPrefs.SetInt("TempInventorySlot0", 62);//Elisario
        PlayerPrefs.SetInt("TempInventorySlot1", 41);//Shield 1
        PlayerPrefs.SetInt("TempInventorySlot2", 42);//Slingshot
        PlayerPrefs.SetInt("TempInventorySlot3", 45);//Sword

        PlayerPrefs.SetString("PastScene", "Main Menu");
        PlayerPrefs.SetInt("TempPlayerMoney", 5);

        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);

        Physics.gravity = new Vector3(0, -0.92f, 0);

        Moving = true;

        PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);

        // The file is written from the in-memory sets, not from the PlayerPrefs values set just
        // above.
        GameFileSavingM();

        PlayerPrefs.SetInt("CanLoadScenes", 1);
    }

    /// <summary>
    /// Replaces six lists of a set with new entries built by the copy constructors from the
    /// templates; the set's InventList is left as it was.
    /// </summary>
    void ListFillWithBaseM(ref SaveFileBuilderClass ToFill)
    {
        ToFill.StringsList = StringsList.ConvertAll(Entry => new StringsBuilder(Entry)); //0
        ToFill.FloatsList = FloatsList.ConvertAll(Entry => new FloatsBuilder(Entry)); //1
        ToFill.GeneralList = PrefList.ConvertAll(Entry => new PrefsBuilderScript(Entry)); //2
        ToFill.EnemyList = EnemiesList.ConvertAll(Entry => new PrefsBuilderScript(Entry)); //3
        ToFill.BribeList = EnemiesBribeList.ConvertAll(Entry => new PrefsBuilderScript(Entry)); //4
        ToFill.CoinList = CoinsList.ConvertAll(Entry => new PrefsBuilderScript(Entry)); //5
    }

    /// <summary>
    /// Entries 0 and 1 carry the "___" slot marker; 2 and 3 have fixed names shared by every slot.
    /// </summary>
    void FloatsListBuildingM()
    {
        FloatsList.Add(new FloatsBuilder("TempMaxBurstEnergyFile___", 24)); //0
        FloatsList.Add(new FloatsBuilder("TempCurrBurstEnergyFile___", 0)); //1
        FloatsList.Add(new FloatsBuilder("CameraCountdownVal", 0)); //2
        FloatsList.Add(new FloatsBuilder("TempCameraCountdownVal", 0)); //3
    }

    /// <summary>
    /// Position i of each coin block holds WorldPickUpCoin&lt;i&gt;, from 0 to 3499.
    /// </summary>
    void CoinsListBuildingM()
    {
        for (int i = 0; i < NumberOfCoins; i++)
        {
            CoinsList.Add(new PrefsBuilderScript("WorldPickUpCoin" + i, 1));
        }
    }

    /// <summary>
    /// Bribe entries are numbered like the enemies, so position i of both blocks refers to the same
    /// WorldEnemy&lt;i&gt; name.
    /// </summary>
    void BribesListBuildingM()
    {
        for (int i = 0; i < NumberOfEnemies; i++)
        {
            EnemiesBribeList.Add(new PrefsBuilderScript("WorldEnemy" + i + "Bribed", 0));
        }
    }

    /// <summary>
    /// WorldEnemy0 to WorldEnemy499, default 1, position i holding enemy i.
    /// </summary>
    void EnemiesListBuildingM()
    {
        for (int i = 0; i < NumberOfEnemies; i++)
        {
            EnemiesList.Add(new PrefsBuilderScript("WorldEnemy" + i, 1));
        }
    }

    /// <summary>
    /// Defaults for every integer entry, in block order. Positions 0 to 32 carry index comments;
    /// positions read by number elsewhere are 17, 18 and 21 (health, status, money), 25 (inventory
    /// count) and 69 (ActiveCheckpoint). Any change in length makes existing files fail the length
    /// check in LoadingListLoaderM.
    /// </summary>
    void GeneralListBuildingM()
    {
        PrefList.Add(new PrefsBuilderScript("CanUseSword", 0)); //0
        PrefList.Add(new PrefsBuilderScript("CanUseJump", 0)); //1
        PrefList.Add(new PrefsBuilderScript("CanUseDuck", 0)); //2
        PrefList.Add(new PrefsBuilderScript("CanUseTalk", 0)); //3
        PrefList.Add(new PrefsBuilderScript("CanUsePotion", 0)); //4
        PrefList.Add(new PrefsBuilderScript("CanUseBribe", 0)); //5
        PrefList.Add(new PrefsBuilderScript("CanUseSling", 0)); //6
        PrefList.Add(new PrefsBuilderScript("CanUseShield", 0)); //7
        PrefList.Add(new PrefsBuilderScript("CanUseHammer", 0)); //8
        PrefList.Add(new PrefsBuilderScript("CanUseBurst", 0)); //9
        PrefList.Add(new PrefsBuilderScript("TempPlayerPower", 3)); //10
        PrefList.Add(new PrefsBuilderScript("TempMaxStamina", 7)); //11
        PrefList.Add(new PrefsBuilderScript("TempTotalExp", 0)); //12
        PrefList.Add(new PrefsBuilderScript("TempLevelExp", 0)); //13
        PrefList.Add(new PrefsBuilderScript("TempRequiredExp", 100)); //14
        PrefList.Add(new PrefsBuilderScript("TempPlayerLevel", 1)); //15
        PrefList.Add(new PrefsBuilderScript("TempMaxHealth", 40)); //16
        PrefList.Add(new PrefsBuilderScript("TempCurrHealth", 40)); //17
        PrefList.Add(new PrefsBuilderScript("TempPlayerStatus", 0)); //18
        PrefList.Add(new PrefsBuilderScript("TempMaxPotions", 3)); //19
        PrefList.Add(new PrefsBuilderScript("TempMaxRunners", 2)); //20
        PrefList.Add(new PrefsBuilderScript("TempPlayerMoney", 0)); //21
        PrefList.Add(new PrefsBuilderScript("CanUseMrHandy", 0)); //22
        PrefList.Add(new PrefsBuilderScript("ActiveMrHandy", 0)); //23
        PrefList.Add(new PrefsBuilderScript("MrHandyLife", 0)); //24
        // Every save overwrites this entry with the set's inventory length, and the loaders read
        // it to cut the packed inventory into sets.
        PrefList.Add(new PrefsBuilderScript("TempInventorySlots", 0)); //25
        PrefList.Add(new PrefsBuilderScript("UnbrokenShield", 1)); //26
        PrefList.Add(new PrefsBuilderScript("TempShieldDurability", 30)); //27
        PrefList.Add(new PrefsBuilderScript("CanUseShield1", 1)); //28
        PrefList.Add(new PrefsBuilderScript("CanUseShield2", 0)); //29
        PrefList.Add(new PrefsBuilderScript("CanUseShield3", 0)); //30
        PrefList.Add(new PrefsBuilderScript("CanUseShield4", 0)); //31
        PrefList.Add(new PrefsBuilderScript("PlayerDrunkness", 0)); //32
        // Entries from here on have no index comment; this one is position 33.
        PrefList.Add(new PrefsBuilderScript("CheckPlayerPower", 3));
        PrefList.Add(new PrefsBuilderScript("CheckMaxStamina", 10));
        PrefList.Add(new PrefsBuilderScript("CheckTotalExp", 0));
        PrefList.Add(new PrefsBuilderScript("CheckLevelExp", 0));
        PrefList.Add(new PrefsBuilderScript("CheckRequiredExp", 80));
        PrefList.Add(new PrefsBuilderScript("CheckPlayerLevel", 1));
        PrefList.Add(new PrefsBuilderScript("CheckMaxHealth", 100));
        PrefList.Add(new PrefsBuilderScript("CheckCurrHealth", 100));
        PrefList.Add(new PrefsBuilderScript("CheckPlayerStatus", 0));
        PrefList.Add(new PrefsBuilderScript("CheckMaxPotions", 4));
        PrefList.Add(new PrefsBuilderScript("CheckMaxRunners", 2));
        PrefList.Add(new PrefsBuilderScript("CheckPlayerMoney", 0));
        PrefList.Add(new PrefsBuilderScript("CheckCanUseMrHandy", 0));
        PrefList.Add(new PrefsBuilderScript("CheckActiveMrHandy", 0));
        PrefList.Add(new PrefsBuilderScript("CheckMrHandyLife", 0));
        PrefList.Add(new PrefsBuilderScript("CheckInventorySlots", 0));
        PrefList.Add(new PrefsBuilderScript("CheckUnbrokenShield", 1));
        PrefList.Add(new PrefsBuilderScript("CheckShieldDurability", 32));
        PrefList.Add(new PrefsBuilderScript("CheckCanUseShield1", 1));
        PrefList.Add(new PrefsBuilderScript("CheckCanUseShield2", 0));
        PrefList.Add(new PrefsBuilderScript("CheckCanUseShield3", 0));
        PrefList.Add(new PrefsBuilderScript("CheckCanUseShield4", 0));
        PrefList.Add(new PrefsBuilderScript("CheckPlayerDrunkness", 0));
        PrefList.Add(new PrefsBuilderScript("StaminaRegenUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("StaminaRegenUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("StaminaRegenUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("SwordChargeUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("SwordChargeUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("SwordStaminaUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("SlingshotSizeUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("SlingshotSizeUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("SlingshotSizeUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("SlingshotReticuleUpgrade", 0));
        PrefList.Add(new PrefsBuilderScript("HammerStaminaUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("HammerStaminaUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("HammerStunUpgrade", 0));
        // Position 69, read as GeneralList[69] by quick load, checkpoint load and their finishers:
        // nonzero picks the checkpoint scene in string 4, zero the saved scene in string 1.
        PrefList.Add(new PrefsBuilderScript("ActiveCheckpoint", 0));
        PrefList.Add(new PrefsBuilderScript("ActiveCheckPhone", 0));
        PrefList.Add(new PrefsBuilderScript("TakenByGhost", 0));
        PrefList.Add(new PrefsBuilderScript("SpeechHolding", 0));
        PrefList.Add(new PrefsBuilderScript("IceStoneStitches", 0));
        PrefList.Add(new PrefsBuilderScript("LavaStoneStitches", 0));
        PrefList.Add(new PrefsBuilderScript("CastleNightTimeOn", 0));
        PrefList.Add(new PrefsBuilderScript("FinalPreparations", 0));
        PrefList.Add(new PrefsBuilderScript("RecruitedAlexandriaII", 0));
        PrefList.Add(new PrefsBuilderScript("RecruitedGregory", 0));
        PrefList.Add(new PrefsBuilderScript("RetainedCastleElevator", 0));
        PrefList.Add(new PrefsBuilderScript("BlockedHeroesRoad", 1));
        PrefList.Add(new PrefsBuilderScript("ThronePortalInUse", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneFirstSpeechDialog", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneSecondSpeechDialog1", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneSecondSpeechDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("FinalStitchesPrivateDialog", 1));
        PrefList.Add(new PrefsBuilderScript("StartedTheFinalFight", 0));
        PrefList.Add(new PrefsBuilderScript("FinalSaveWarningDialog", 1));
        PrefList.Add(new PrefsBuilderScript("ElizabethActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupElizabeth", 1));
        PrefList.Add(new PrefsBuilderScript("EmployeeCardActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupEmployeeCard", 1));
        PrefList.Add(new PrefsBuilderScript("PlayerLifeSavings", 1));
        PrefList.Add(new PrefsBuilderScript("NightTimeCutSceneOn", 0));
        PrefList.Add(new PrefsBuilderScript("NightTimeWentToSleep", 0));
        PrefList.Add(new PrefsBuilderScript("NightTimeNotePickUp", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryLeavingDialog", 1));
        PrefList.Add(new PrefsBuilderScript("BlockedAccessDialog", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesRoadUnlockingDialog", 1));
        PrefList.Add(new PrefsBuilderScript("World1PortalUsedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("World2PortalUsedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("World3PortalUsedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("StoreTutDialog", 1));
        PrefList.Add(new PrefsBuilderScript("EliNightimeDialog", 1));
        PrefList.Add(new PrefsBuilderScript("FirstSpeechPreDialog", 0));
        PrefList.Add(new PrefsBuilderScript("PostQueenSpeechActive", 0));
        PrefList.Add(new PrefsBuilderScript("SawAfterQueenSpeech", 0));
        PrefList.Add(new PrefsBuilderScript("SecondSpeechPreDialog", 0));
        PrefList.Add(new PrefsBuilderScript("PostGregSpeechActive", 0));
        PrefList.Add(new PrefsBuilderScript("SawAfterGregSpeech", 0));
        PrefList.Add(new PrefsBuilderScript("ReadTheStageNote", 0));
        PrefList.Add(new PrefsBuilderScript("GrayKidRound2", 0));
        PrefList.Add(new PrefsBuilderScript("TraveledToFactory", 0));
        PrefList.Add(new PrefsBuilderScript("TheaterFallenDialog", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryEntranceOpened", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryEntranceCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("OtherRoomsRoom1Chest", 1));
        PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog3", 1));
        PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog4", 1));
        PrefList.Add(new PrefsBuilderScript("ForestCaveSceneCheckpoint", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial1", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Chest2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Chest3", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Chest4", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1GoldChest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Gate", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1GateDialog", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene1Checkpoint", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene1SuperAminowana", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene2Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene2Chest2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene2Chest3", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene3Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene3Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestTreeDungeonDoor", 1));
        PrefList.Add(new PrefsBuilderScript("FloodedForestTree", 0));
        PrefList.Add(new PrefsBuilderScript("TimInTheTree", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4SlingGate", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4ShieldGate", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Gate1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Gate2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog0", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4AntSpawner", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4AntRover", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4DialogX", 1));
        PrefList.Add(new PrefsBuilderScript("WentToTreeTreasury", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4BGate1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4BGate2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4BDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4bChest1", 1));
        PrefList.Add(new PrefsBuilderScript("SlingSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("SlingIntroCutScene", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial3", 1));
        PrefList.Add(new PrefsBuilderScript("ShieldSceneRaceGate", 0));
        PrefList.Add(new PrefsBuilderScript("ShieldIntroCutScene", 1));
        PrefList.Add(new PrefsBuilderScript("ShieldGangCutScene", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial4", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial5", 1));
        PrefList.Add(new PrefsBuilderScript("SneakyStitches1", 1));
        PrefList.Add(new PrefsBuilderScript("TreeScene5Switches1", 0));
        PrefList.Add(new PrefsBuilderScript("TreeScene5Switches2", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene5Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene5Chest2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene5GoldChest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene6Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene6GoldChest1", 1));
        PrefList.Add(new PrefsBuilderScript("SaltyBouncerDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("SaltyBouncerDialog2", 1));
        PrefList.Add(new PrefsBuilderScript("ForestBonusSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestBonusSceneChest2", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial6", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene8Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene8Puzzle", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene8PuzzleUsed", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene8Gate", 1));
        PrefList.Add(new PrefsBuilderScript("ArrivedAtAlexaChamber", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene9Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene9GoldChest", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene9PuzzleMan", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene9TimsCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene1Done", 0));
        PrefList.Add(new PrefsBuilderScript("MothQueenFirstEncounter", 1));
        PrefList.Add(new PrefsBuilderScript("DefeatedMothQueen", 0));
        PrefList.Add(new PrefsBuilderScript("MothQueenAfterDialog", 1));
        PrefList.Add(new PrefsBuilderScript("MothQueenPreTimTalked", 0));
        PrefList.Add(new PrefsBuilderScript("MothQueenTimArrived", 0));
        PrefList.Add(new PrefsBuilderScript("MothQueenFinalCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("ShuttedQueenPortalDialog", 1));
        PrefList.Add(new PrefsBuilderScript("TreePortalDialog", 1));
        PrefList.Add(new PrefsBuilderScript("TreePortraitDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("TreePortalUsed", 0));
        PrefList.Add(new PrefsBuilderScript("MansionKickOutDialog", 1));
        PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog2", 1));
        PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog3", 1));
        PrefList.Add(new PrefsBuilderScript("FrontScene3GoldChest", 1));
        PrefList.Add(new PrefsBuilderScript("FrontScene3SuperZompo", 1));
        PrefList.Add(new PrefsBuilderScript("FirstTestLamp", 1));
        PrefList.Add(new PrefsBuilderScript("StartedIceSkating", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedIceSkating", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedIceSong1", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedIceSong2", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedIceSong3", 0));
        PrefList.Add(new PrefsBuilderScript("LostIceSkating", 0));
        PrefList.Add(new PrefsBuilderScript("WonIceSkating", 0));
        PrefList.Add(new PrefsBuilderScript("SuperPartyGhost", 1));
        PrefList.Add(new PrefsBuilderScript("CombatTutorial7", 1));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle1", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle2", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle3", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle4", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle5", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle6", 0));
        PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle7", 0));
        PrefList.Add(new PrefsBuilderScript("MansionEnteredHandyRoom", 0));
        PrefList.Add(new PrefsBuilderScript("MansionMainHallDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("LockedMansionDoorsMaze", 1));
        PrefList.Add(new PrefsBuilderScript("FirstBronoCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("MansionPostTBurDialog", 1));
        PrefList.Add(new PrefsBuilderScript("MrHandyDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("MrHandyDialog2", 1));
        PrefList.Add(new PrefsBuilderScript("MrHandyChase", 1));
        PrefList.Add(new PrefsBuilderScript("GhostLamp1", 1));
        PrefList.Add(new PrefsBuilderScript("GhostLamp2", 0));
        PrefList.Add(new PrefsBuilderScript("MansionBrokenWindow", 0));
        PrefList.Add(new PrefsBuilderScript("ChaseHandyLightOut", 0));
        PrefList.Add(new PrefsBuilderScript("MansionLowerRightSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("HallwayDarknessDialog", 1));
        PrefList.Add(new PrefsBuilderScript("NoHandyDarknessDialog", 1));
        PrefList.Add(new PrefsBuilderScript("GhostLamp3", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp4", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp5", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp6", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp7", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp8", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp9", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp10", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp11", 0));
        PrefList.Add(new PrefsBuilderScript("ExploredTheDoorsMaze", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp12", 1));
        PrefList.Add(new PrefsBuilderScript("GhostLamp13", 0));
        PrefList.Add(new PrefsBuilderScript("GhostLamp14", 1));
        PrefList.Add(new PrefsBuilderScript("TheOneRingActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupTheOneRing", 1));
        PrefList.Add(new PrefsBuilderScript("MansionMazeSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("MansionMazeSceneChest2", 1));
        PrefList.Add(new PrefsBuilderScript("MansionMazeSceneChest3", 1));
        PrefList.Add(new PrefsBuilderScript("MansionUpperBedroomsDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("OnceBlowieActivation", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie1", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie2", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie3", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie4", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie5", 0));
        PrefList.Add(new PrefsBuilderScript("UpperBedroomsMainBlowieDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("UpperBedroomsMainBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ActivatedTables", 0));
        PrefList.Add(new PrefsBuilderScript("BallroomGoldenChest", 1));
        PrefList.Add(new PrefsBuilderScript("RowOfPartyGhost", 1));
        PrefList.Add(new PrefsBuilderScript("UpperHallwayGoldenChest1", 1));
        PrefList.Add(new PrefsBuilderScript("UpperHallwayGoldenChest2", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideSpider1", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideSpider2", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideBatty", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideGhost", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideDialog", 1));
        PrefList.Add(new PrefsBuilderScript("SideOutsideGoldenChest", 1));
        PrefList.Add(new PrefsBuilderScript("SneakyStitches2", 1));
        PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowie", 1));
        PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowieBooze", 0));
        PrefList.Add(new PrefsBuilderScript("OpenBar", 0));
        PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowieWasted", 0));
        PrefList.Add(new PrefsBuilderScript("GregRoomSpidersDialog", 1));
        PrefList.Add(new PrefsBuilderScript("Mansion3rdFloorSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("TopClearedBlizzardDialog", 0));
        PrefList.Add(new PrefsBuilderScript("MansionTowerSceneChest1", 1));
        PrefList.Add(new PrefsBuilderScript("HelmetOfFateActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupHelmetOfFate", 1));
        PrefList.Add(new PrefsBuilderScript("SolvedPuzzleMan2", 0));
        PrefList.Add(new PrefsBuilderScript("MansionTowerPuzzleMan", 1));
        PrefList.Add(new PrefsBuilderScript("MansionTowerDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("GregoryFinalCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene2Done", 0));
        PrefList.Add(new PrefsBuilderScript("AmuletOfSoulsActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupAmuletOfSouls", 1));
        PrefList.Add(new PrefsBuilderScript("IceCompFindTheWinnerDialog", 1));
        PrefList.Add(new PrefsBuilderScript("TheWinnerAfterAmuletDialog", 0));
        PrefList.Add(new PrefsBuilderScript("CompletedPortrait", 0));
        PrefList.Add(new PrefsBuilderScript("OfferedOneMemento", 0));
        PrefList.Add(new PrefsBuilderScript("PortraitHelmet", 0));
        PrefList.Add(new PrefsBuilderScript("PortraitAmulet", 0));
        PrefList.Add(new PrefsBuilderScript("PortraitRing", 1));
        PrefList.Add(new PrefsBuilderScript("PortraitHilt", 0));
        // FirstTestLamp also appears at an earlier position; both entries read and write the same
        // PlayerPrefs key.
        PrefList.Add(new PrefsBuilderScript("FirstTestLamp", 1));
        PrefList.Add(new PrefsBuilderScript("SirGregoryDefeated", 0));
        PrefList.Add(new PrefsBuilderScript("BasementPortalUsed", 0));
        PrefList.Add(new PrefsBuilderScript("ElizabethSnowHallwayWarning", 1));
        PrefList.Add(new PrefsBuilderScript("GraveyardRacedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("GraveyardRaceWon", 0));
        PrefList.Add(new PrefsBuilderScript("GraveRoad2GoldenChest1", 1));
        PrefList.Add(new PrefsBuilderScript("GraveRoad2GoldenChest2", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin1", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin2", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin3", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin4", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin5", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin6", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin7", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin8", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin9", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin10", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin11", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin12", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin13", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin14", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin15", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin16", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin17", 1));
        PrefList.Add(new PrefsBuilderScript("World2Coin18", 1));
        PrefList.Add(new PrefsBuilderScript("GraveyardHintDialog", 1));
        PrefList.Add(new PrefsBuilderScript("TheNowHiltActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupTheNowHilt", 1));
        PrefList.Add(new PrefsBuilderScript("GrayKidDefeatedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue1", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue2", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue3", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue4", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue5", 0));
        PrefList.Add(new PrefsBuilderScript("JungleJournalClue6", 0));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest1", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest2", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest3", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest4", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest5", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest6", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest7", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest8", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest9", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest10", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest11", 1));
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest12", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoClimbChest1", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoInsideChest1", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoInsideChest2", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoInsideChest3", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoInsideChest4", 1));
        PrefList.Add(new PrefsBuilderScript("ClearedIslandArena", 0));
        PrefList.Add(new PrefsBuilderScript("ArenaPrisonerDialog", 1));
        PrefList.Add(new PrefsBuilderScript("ArenaIntroDialogChief", 1));
        PrefList.Add(new PrefsBuilderScript("StartedChillisSideQuest", 0));
        PrefList.Add(new PrefsBuilderScript("ChillisSideQuestDone", 0));
        PrefList.Add(new PrefsBuilderScript("BeachChestHintTalked", 0));
        PrefList.Add(new PrefsBuilderScript("IslandBeachHiddenChestActive", 0));
        PrefList.Add(new PrefsBuilderScript("IslandBeachHiddenChest", 1));
        PrefList.Add(new PrefsBuilderScript("SalseroLeftDefeated", 0));
        PrefList.Add(new PrefsBuilderScript("SneakyStitches3", 1));
        PrefList.Add(new PrefsBuilderScript("ChilliNpcIntroTalk", 1));
        PrefList.Add(new PrefsBuilderScript("DeliveredStoryChilli", 0));
        PrefList.Add(new PrefsBuilderScript("StoryChilliConversation1", 0));
        PrefList.Add(new PrefsBuilderScript("AfterSalseroBlockDialog", 1));
        PrefList.Add(new PrefsBuilderScript("EliJungleIntroDialog", 1));
        PrefList.Add(new PrefsBuilderScript("JungleMazeScene5Gate", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoPeepsCarrying", 0));
        PrefList.Add(new PrefsBuilderScript("TheYanijoSaved", 0));
        PrefList.Add(new PrefsBuilderScript("FirstFloorSalsaDialog", 1));
        PrefList.Add(new PrefsBuilderScript("SecondFloorSalsaDialog", 1));
        PrefList.Add(new PrefsBuilderScript("ThirdFloorSalsaDialog", 1));
        PrefList.Add(new PrefsBuilderScript("FirstFloorSalsa", 1));
        PrefList.Add(new PrefsBuilderScript("SecondFloorSalsa", 1));
        PrefList.Add(new PrefsBuilderScript("ThirdFloorSalsa", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoPuzzleMan", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoPuzzleManPromp", 1));
        PrefList.Add(new PrefsBuilderScript("EnteredVolcanoSaveRoom", 0));
        PrefList.Add(new PrefsBuilderScript("QuizzScene3Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene3Done", 0));
        PrefList.Add(new PrefsBuilderScript("VolcanoSaveScene1Gate", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoSaveSceneChest", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoCookIntroTalk", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoMinigameIntroTalk", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoMinigameIntroTalkTest1", 1));
        PrefList.Add(new PrefsBuilderScript("VolcanoMinigameIntroTalkTest2", 1));
        PrefList.Add(new PrefsBuilderScript("YanijoIntroTalk", 0));
        PrefList.Add(new PrefsBuilderScript("AteNormalSalsaOnce", 0));
        PrefList.Add(new PrefsBuilderScript("AteTerrybleSalsaOnce", 0));
        PrefList.Add(new PrefsBuilderScript("SalserissimoDefeated", 0));
        PrefList.Add(new PrefsBuilderScript("SalserissimoDefeatedSequence", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryChest1", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryChest2", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryChest3", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryChest4", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryChest5", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel0", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel1", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel2", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel3", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedItormon1", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedItormon2", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedItormon3", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedItormon4", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedItormon5", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSideItormon1", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSideItormon2", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSideItormon3", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSideItormon4", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSideItormon5", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid1", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid2", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid3", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid4", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid5", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid6", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid7", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedSidePoladroid8", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryFirstConsoleOpened", 0));
        PrefList.Add(new PrefsBuilderScript("Factory4DownedHiddenVine", 0));
        PrefList.Add(new PrefsBuilderScript("FactoryBlackOutCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryBigDoorIntroDialog", 1));
        PrefList.Add(new PrefsBuilderScript("FactorySecondConsoleOpened", 0));
        PrefList.Add(new PrefsBuilderScript("MainLabRoomTimCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("MainLabRoomGrayCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("FactoryLabReturnDoorOpened", 1));
        PrefList.Add(new PrefsBuilderScript("T.BurDefeated", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedHeroesRoad", 0));
        PrefList.Add(new PrefsBuilderScript("RecruitedTheQueen", 0));
        PrefList.Add(new PrefsBuilderScript("RecruitedVonGreg", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive1Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive2Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive3", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive3Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive4", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive4Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive5", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive5Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive6", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive6Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive7", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive7Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive8", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive8Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive9", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive9Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive10", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive10Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive11", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive11Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive12", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive12Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive13", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive13Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive14", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive14Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive15", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive15Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive16", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive16Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive17", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive17Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive18", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive18Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive19", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive19Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive20", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive20Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive21", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive21Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive22", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive22Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive23", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive23Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive24", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive24Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive25", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive25Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive26", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive26Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive27", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive27Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive28", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive28Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive29", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive29Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive30", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive30Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive31", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive31Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive32", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive32Bribed", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp1", 1));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp2", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp3", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp4", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp5", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp6", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp7", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp8", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp9", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp10", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp11", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp12", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp13", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp14", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp15", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp16", 0));
        PrefList.Add(new PrefsBuilderScript("FinalGhostLamp17", 0));
        PrefList.Add(new PrefsBuilderScript("CastleEntranceDialog", 1));
        PrefList.Add(new PrefsBuilderScript("MaskedKidsDialog", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless1Chest", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless2Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless2Chest2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless4Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless4Chest2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless4DialogPromp1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless4PlatformsEureka", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless5Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("Nameless5LeverUsedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless7Chest1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless7DialogPromp1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroesNameless8LockedDoor", 1));
        PrefList.Add(new PrefsBuilderScript("BroHeroesCandlesBlewOut", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedMirrorsRoom", 0));
        PrefList.Add(new PrefsBuilderScript("MirrorsRoomClearFaded", 0));
        PrefList.Add(new PrefsBuilderScript("ClearedMirrorsRoomDialogPromp", 1));
        PrefList.Add(new PrefsBuilderScript("Heroes8Brono1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("Heroes8Brono1Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("Heroes8Brono2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("Heroes8Brono2Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesMadeTheFirstDrop", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesUnlockedMazeDoor1", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair1LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair1RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair2LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair2RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair3LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair3RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair4LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair4RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair5LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair5RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair6LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair6RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair7LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair7RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair8LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair8RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair9LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair9RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair10LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair10RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair11LeftPress", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPair11RightPress", 0));
        PrefList.Add(new PrefsBuilderScript("RequestedBroBlowieHelp", 0));
        PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle1", 0));
        PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle2", 0));
        PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle3", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesSwitchesPuzzleFailed", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesSwitchesPuzzleDone", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight1", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight2", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight3", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight4", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight5", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight6", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight7", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight8", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight9", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight10", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight11", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight12", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight13", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight14", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight15", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight16", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight17", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight18", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight19", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight20", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight21", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight22", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight23", 0));
        PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight24", 0));
        PrefList.Add(new PrefsBuilderScript("HeroBaseFloorDoorsSceneSilverKey", 1));
        PrefList.Add(new PrefsBuilderScript("HeroBaseFloorDoorsSceneGate", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFirstFloorHallwayLock", 1));
        PrefList.Add(new PrefsBuilderScript("Nameless4DownedHiddenVine", 0));
        PrefList.Add(new PrefsBuilderScript("HeroFirstFloorDoorsSceneSilverKey", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate3", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate4", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate5", 1));
        PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate6", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate3", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey2", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey3", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorChest1", 1));
        PrefList.Add(new PrefsBuilderScript("HeroFourthFloorChest2", 1));
        PrefList.Add(new PrefsBuilderScript("TheFinalPuzzleShow", 1));
        PrefList.Add(new PrefsBuilderScript("ElizabethSaveTheWorldDialog", 1));
        PrefList.Add(new PrefsBuilderScript("HeroRoadChandelierDialog", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene4Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("QuizzScene4Done", 0));
        PrefList.Add(new PrefsBuilderScript("FinalTransisted", 0));
        PrefList.Add(new PrefsBuilderScript("ArrivedAtTheEnds", 0));
        PrefList.Add(new PrefsBuilderScript("PlayerGlitchedOnce", 0));
        PrefList.Add(new PrefsBuilderScript("ActivateRealEndFight", 0));
        PrefList.Add(new PrefsBuilderScript("FinalJournalEntry", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber0", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber1", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber2", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber3", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber4", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber5", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber6", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber7", 0));
        PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber8", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber0", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber1", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber2", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber3", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber4", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber5", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber6", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber7", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber8", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber9", 0));
        PrefList.Add(new PrefsBuilderScript("BachacoTalkedNumber10", 0));
        PrefList.Add(new PrefsBuilderScript("SaveSceneActiveMusic", 1));
        PrefList.Add(new PrefsBuilderScript("SaveSceneDefaultMusic", 1));
        PrefList.Add(new PrefsBuilderScript("SaveSceneSelectedMusic", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong1", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong1NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong2", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong2NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong3", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong3NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong4", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong4NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong5", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong5NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong6", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong6NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong7", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong7NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong8", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong8NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong9", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong9NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong10", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong10NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong11", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong11NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong12", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong12NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong13", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong13NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong14", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong14NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong15", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong15NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong16", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong16NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong17", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong17NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong18", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong18NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong19", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong19NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong20", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong20NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong21", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong21NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong22", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong22NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong23", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong23NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong24", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong24NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong25", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong25NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong26", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong26NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong27", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong27NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong28", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong28NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong29", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong29NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong30", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong30NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong31NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong32NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong33NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong34NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong35NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong36", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong36NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong37", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong37NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong38", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong38NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong39", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong39NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong40", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong40NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong41", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong41NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong42NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong43", 0));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong43NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong44", 1));
        PrefList.Add(new PrefsBuilderScript("MusicAlbumUnlockedSong44NewIcon", 1));
        PrefList.Add(new PrefsBuilderScript("TreeLevelScene1Enemy1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("IntroHubElevatorTalk", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc1Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc2Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc3Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc3Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc4Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc4Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc5Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc5Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc6Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc6Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc7Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc7Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc8Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc8Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc9Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc9Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc10Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc10Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc11Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc11Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc12Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc12Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc13Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc13Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc14Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc14Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc15Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc15Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc16Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc16Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc17Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc17Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc18Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc18Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc19Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc19Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc20Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc20Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc21Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc21Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc22Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc22Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc23Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc23Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc24Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc24Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc25Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc25Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc26Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc26Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc27Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc27Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc28Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc28Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc29Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc29Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc30Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc30Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc31Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc31Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc32Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc32Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc33Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc33Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc34Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc34Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc35Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc35Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc36Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc36Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc37Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc37Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc38Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc38Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc39Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc39Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc40Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc40Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc41Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc41Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc42Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc42Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog3", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog4", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog5", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc44Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc44Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc45Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc45Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc46Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc46Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc47Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc47Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc48Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc48Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc49Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc49Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc50Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc50Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc51Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc51Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc52Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc52Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc53Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc53Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc54Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc54Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc55Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc55Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc56Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc56Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc57Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc57Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc58Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc58Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc59Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc59Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc60Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc60Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc61Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc61Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc62Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc62Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc63Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc63Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc64Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc64Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc65Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc65Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc66Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc66Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc67Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc67Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc68Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc68Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc69Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc69Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc70Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc70Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc71Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc71Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc72Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenNpc72Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("CookyDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("CookyDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("SpeechGuyDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("SpeechGuyDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("Boss1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("Boss1Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("Boss2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("Boss2Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("SavingIntroDialog", 1));
        PrefList.Add(new PrefsBuilderScript("ClerkAminoDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("ClerkAminoDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("World2MobDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("World2MobDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("World2MobDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt2", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt3", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt4", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Tim1", 1));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Tim2", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Tim3", 0));
        PrefList.Add(new PrefsBuilderScript("ForestScene4Tim4", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc1Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc1Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc2Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc2Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc3Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc3Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc4Dialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc4Dialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PreQueenBossesNpcDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("PreQueenBossesNpcDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog4", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog5", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog6", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialog7", 0));
        PrefList.Add(new PrefsBuilderScript("BarmanDialogPostTBur", 0));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog1", 1));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog4", 0));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog5", 0));
        PrefList.Add(new PrefsBuilderScript("BathGuyDialog6", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog1", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("IceJuryDialog1", 0));
        PrefList.Add(new PrefsBuilderScript("IceJuryDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("IceJuryDialog3", 0));
        PrefList.Add(new PrefsBuilderScript("OblivionBouncerNoHandy1", 1));
        PrefList.Add(new PrefsBuilderScript("OblivionBouncerNoHandy2", 0));
        PrefList.Add(new PrefsBuilderScript("OblivionBouncerYesHandy1", 0));
        PrefList.Add(new PrefsBuilderScript("OblivionBouncerYesHandy2", 0));
        PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag1", 1));
        PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag2", 0));
        PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag3", 0));
        PrefList.Add(new PrefsBuilderScript("SalserissimoFirstTalk", 0));
        PrefList.Add(new PrefsBuilderScript("CupsBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("CameraBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("HatBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("PerfumeBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("BallonsBlowieDialog2", 0));
        PrefList.Add(new PrefsBuilderScript("ActiveItemMaps", 1));
        PrefList.Add(new PrefsBuilderScript("PartyBlowieQuestActive", 1));
        PrefList.Add(new PrefsBuilderScript("BlowieCupsActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieCups", 0));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieCupsTalk", 0));
        PrefList.Add(new PrefsBuilderScript("CupsBlowieDone", 0));
        PrefList.Add(new PrefsBuilderScript("BlowieCameraActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieCamera", 0));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieCameraTalk", 0));
        PrefList.Add(new PrefsBuilderScript("CameraBlowieDone", 0));
        PrefList.Add(new PrefsBuilderScript("BlowieHatActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieHat", 0));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieHatTalk", 0));
        PrefList.Add(new PrefsBuilderScript("HatBlowieDone", 0));
        PrefList.Add(new PrefsBuilderScript("BlowiePerfumeActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupBlowiePerfume", 0));
        PrefList.Add(new PrefsBuilderScript("PickupBlowiePerfumeTalk", 0));
        PrefList.Add(new PrefsBuilderScript("PerfumeBlowieDone", 0));
        PrefList.Add(new PrefsBuilderScript("BlowieBallonsActive", 1));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieBallons", 0));
        PrefList.Add(new PrefsBuilderScript("PickupBlowieBallonsTalk", 0));
        PrefList.Add(new PrefsBuilderScript("BallonsBlowieDone", 0));
        PrefList.Add(new PrefsBuilderScript("PartyBlowieQuestDone", 0));
        PrefList.Add(new PrefsBuilderScript("PotionUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("PotionUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("PotionUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("PotionUpgrade4", 0));
        PrefList.Add(new PrefsBuilderScript("SoldAllPotions", 0));
        PrefList.Add(new PrefsBuilderScript("EscapeUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("EscapeUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("EscapeUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("SoldAllEscapes", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade4", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade5", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade6", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade7", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade8", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade9", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade10", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade11", 0));
        PrefList.Add(new PrefsBuilderScript("VidaUpgrade12", 0));
        PrefList.Add(new PrefsBuilderScript("SoldAllHealth", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade1", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade2", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade3", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade4", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade5", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade6", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade7", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade8", 0));
        PrefList.Add(new PrefsBuilderScript("AttackUpgrade9", 0));
        PrefList.Add(new PrefsBuilderScript("SoldAllAttack", 0));
        PrefList.Add(new PrefsBuilderScript("SoldSwordUpgrade", 0));
        PrefList.Add(new PrefsBuilderScript("SoldHammerUpgrade", 0));
        PrefList.Add(new PrefsBuilderScript("SoldSlingUpgrade", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding1", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding2", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding3", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding4", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding5", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding6", 0));
        PrefList.Add(new PrefsBuilderScript("TestVarForAdding7", 0));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger1", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger2", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger3", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger4", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger5", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger6", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger7", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger8", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger9", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger10", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger11", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger12", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger13", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger14", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger15", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger16", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger17", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger18", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger19", 1));
        PrefList.Add(new PrefsBuilderScript("AchievementTrigger20", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom1Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom2Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom3Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom4Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom5Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom6Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom7Chest", 1));
        PrefList.Add(new PrefsBuilderScript("SecretRoom8Chest", 1));
        PrefList.Add(new PrefsBuilderScript("TreeDungeonEnteringCutscene", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Aminowana", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Mothy", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-AntRover", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-PvtSalty", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Larvie", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Itzy", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Batty", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-PartyGhost", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Blowie", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Zompo", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Volcarilla", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Monkan", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-ElDuro", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Volcanoid", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Poladroid", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-Itormon", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-MaskedKid", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-NeoAminowana", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-NeoMothy", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-NeoAntRover", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-NeoSalty", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-FireItzy", 1));
        PrefList.Add(new PrefsBuilderScript("FirstCombatEliPref-FireBatty", 1));
        PrefList.Add(new PrefsBuilderScript("LavaBoardingDialogPromp", 1));
        // Position 1094, the last; every general block is 1095 entries long.
        PrefList.Add(new PrefsBuilderScript("PicaJungleChest13", 1));
    }

    /// <summary>
    /// Runs every frame: refreshes CurrentFile from CurrentFilePref, which reads 0 when the key was
    /// never set, finds the character while in game, and latches BeenToMenu.
    /// </summary>
    void Update()
    {
        CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");

        // The lookup repeats each frame only while no character has been found.
        if (InGame && Character == null)
        {
            Character = GameObject.Find("Main Character(Clone)");
        }

        // Once true, the scene name is no longer checked.
        if (!BeenToMenu)
        {
            if (Application.loadedLevelName == "Main Menu")
            {
                BeenToMenu = true;
            }
        }
    }

    void LateUpdate()                                               //Function that checks the aprox aspect ratio
    {                                                               //to maintain black band in case of multiple resolutions.
        AspectRatioCheckerM();
    }

    /// <summary>
    /// Acts only in fullscreen: when the snapped ratio differs from the last applied one, every
    /// camera's aspect is set to it. HolderRatio starts at 1.7777, which is not equal to 16f / 9f
    /// (1.7777778), so on a 16:9 display the first fullscreen frame still applies once.
    /// </summary>
    void AspectRatioCheckerM()
    {
        if (Screen.fullScreen)
        {
            if (HolderRatio != AproximateRatioCheckerM())
            {
                HolderRatio = AproximateRatioCheckerM();

                // Only cameras active at that moment are updated, so a camera enabled later keeps
                // its own aspect until the ratio changes again.
                if (Camera.allCameras.Length != 0)
                {
                    for (int i = 0; i < Camera.allCameras.Length; i++)
                    {
                        Camera.allCameras[i].aspect = HolderRatio;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Last ratio applied to the cameras; compared with the snapped ratio every LateUpdate.
    /// </summary>
    float HolderRatio = 1.7777f;

    /// <summary>
    /// Snaps the display mode's ratio to one of five by range: 1920×1200 gives 1.6 and 16:10,
    /// 1024×768 gives 1.333 and 4:3, 1280×1024 gives 1.25 and 5:4. Anything at 1.65 or above, wider
    /// displays included, and anything below 1.2 returns 16:9. It reads Screen.currentResolution,
    /// the display's mode, not the window size.
    /// </summary>
    public float AproximateRatioCheckerM()
    {
        // Width is cast to float first so the division keeps its fraction: 1920 / 1080 gives
        // 1.7778, not 1.
        float ReturningVal = ((float)Screen.currentResolution.width / Screen.currentResolution.height);
        // Modes within 10 pixels of 2560×1440 return 16:9 before the range checks.
        if (Screen.currentResolution.width <= 2570 && Screen.currentResolution.width >= 2550)
        {
            if (Screen.currentResolution.height <= 1450 && Screen.currentResolution.height >= 1430)
            {
                ReturningVal = 16f / 9f;
                return ReturningVal;
            }
        }


        if (ReturningVal >= 1.65f)
        {
            ReturningVal = 16f / 9f;
        }
        else if (ReturningVal >= 1.55f && ReturningVal < 1.65f)
        {
            ReturningVal = 16f / 10f;
        }
        else if (ReturningVal >= 1.4f && ReturningVal < 1.55f)
        {
            ReturningVal = 3f / 2f;
        }
        else if (ReturningVal >= 1.275f && ReturningVal < 1.4f)
        {
            ReturningVal = 4f / 3f;
        }
        else if (ReturningVal >= 1.2f && ReturningVal < 1.275f)
        {
            ReturningVal = 5f / 4f;
        }
        else
        {
            // Ratios under 1.2, portrait modes included, fall back to 16:9.
            ReturningVal = 16f / 9f;
        }

        return ReturningVal;
    }

    public void CallGarbageCollector()
    {
        System.GC.Collect();
    }

    public void NewGamePrefSetter()
    {
        SettingPrefForNewGame();
    }

    /// <summary>
    /// Starts a hard save of the current slot: copies the bare burst-energy values and, when the
    /// player exists, health, status and money to the slot's File&lt;n&gt; keys, records the
    /// current scene and camera countdown for the slot, clears the bare checkpoint flags and spawns
    /// the save prefab. CanLoadScenes is left at 0 when it returns.
    /// </summary>
    public void GameSaveFunction()
    {
        PlayerPrefs.SetInt("CheckPointSave", 0);
        PlayerPrefs.SetInt("CanLoadScenes", 0);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
        // Burst energy lives under bare keys during play and under TempMaxBurstEnergyFile<n> and
        // TempCurrBurstEnergyFile<n> per slot, the keys the float template's "___" entries resolve
        // to.
        PlayerPrefs.SetFloat("TempMaxBurstEnergyFile" + CurrentFile, PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
        PlayerPrefs.SetFloat("TempCurrBurstEnergyFile" + CurrentFile, PlayerPrefs.GetFloat("TempCurrBurstEnergy"));

        // These values are copied only when a Player-tagged object exists; health comes from that
        // object, status and money from the object named Main Character(Clone).
        if (GameObject.FindWithTag("Player"))
        {
            GameObject TohBool = GameObject.Find("Main Character(Clone)");
            PlayerPrefs.SetInt("TempCurrHealthFile" + CurrentFile, GameObject.FindWithTag("Player").GetComponent<PlayerHeatlhScript>().CurrentHealth);
            int Statt = 0;
            // Statuses are stored as 0 normal, 1 poisoned, 2 burnt; any other status keeps the
            // starting 0.
            switch (TohBool.GetComponent<PlayerHeatlhScript>().CurrStatus)
            {
                case PlayerHeatlhScript.Statuses.Normal:
                    Statt = 0;
                    break;
                case PlayerHeatlhScript.Statuses.Poisoned:
                    Statt = 1;
                    break;
                case PlayerHeatlhScript.Statuses.Burnt:
                    Statt = 2;
                    break;
                default:
                    break;
            }
            PlayerPrefs.SetInt("TempPlayerStatusFile" + CurrentFile, Statt);                                            //This works, as long as the prompting requires getting out of checpoints
            PlayerPrefs.SetInt("TempPlayerMoneyFile" + CurrentFile, TohBool.GetComponent<PlayerPurseScript>().PlayerMoney);
        }

        // Saved under File<n>SaveScene, the key the template string File___SaveScene resolves to,
        // so both LoadGameStart and ListFillWithPrefsM find it.
        PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", Application.loadedLevelName);

        // The live countdown is copied to the slot's key, and TempCameraCountdownVal is zeroed.
        PlayerPrefs.SetFloat("File" + CurrentFile + "CameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));
        PlayerPrefs.SetFloat("TempCameraCountdownVal", 0);
        PlayerPrefs.SetInt("File" + CurrentFile + "CameraCountdownDone", PlayerPrefs.GetInt("CameraCountdownDone"));

        // A hard save clears the bare checkpoint flags, so any active checkpoint ends with it.
        PlayerPrefs.SetInt("ActiveCheckpoint",0);
        PlayerPrefs.SetInt("ActiveCheckPhone", 0);
        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        // Background loading is back to Normal before the save prefab is spawned.
        Trackingtong.SpawnSaveFab();
    }

    /// <summary>
    /// Starts a full load of the current slot: the slot's set becomes the running set, the scene in
    /// its string 1 is requested, and the commit prefab is spawned with state Loading. For a slot
    /// outside 1 to 3 the running set stays as it was and an empty scene name is requested.
    /// </summary>
    public void LoadGameFunction()
    {
        PlayerPrefs.SetInt("CanLoadScenes", 0);
        string SceneLeft = "";

        switch (CurrentFile)
        {
            case 1:
                int Cave1 = File1Lists.GeneralList[69].PrefValue;
                SceneLeft = File1Lists.StringsList[1].Text;
                string Check = File1Lists.StringsList[4].Text;
                MakeRunningListM(File1Lists);
                break;
            case 2:
                int Cave2 = File2Lists.GeneralList[69].PrefValue;
                SceneLeft = File2Lists.StringsList[1].Text;
                string Check2 = File2Lists.StringsList[4].Text;
                MakeRunningListM(File2Lists);
                break;
            case 3:
                int Cave3 = File3Lists.GeneralList[69].PrefValue;
                SceneLeft = File3Lists.StringsList[1].Text;
                string Check3 = File3Lists.StringsList[4].Text;
                MakeRunningListM(File3Lists);
                break;
            default:
                break;
        }

        CurrFabState = FabbingStates.Loading;

        // Scene request first, then the commit prefab; scene loading stays closed until
        // LoadGameFabEnderM sets CanLoadScenes to 1.
        Trackingtong.CheckIfCanLoadM(SceneLeft, LaggedSceneLoaderScr.FiltertModes.Black);
        CommitRunningListM();
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
    }

    /// <summary>
    /// Finisher for Loading: moves the slot's camera countdown back to the bare keys, clears the
    /// past song, marks Load Scene as the past scene, writes the slot name back to
    /// FileName&lt;n&gt; and reopens scene loading.
    /// </summary>
    void LoadGameFabEnderM()
    {
        Physics.gravity = new Vector3(0, -0.92f, 0);
        PlayerPrefs.SetFloat("CameraCountdownVal", PlayerPrefs.GetFloat("File" + CurrentFile + "CameraCountdownVal"));
        PlayerPrefs.SetFloat("TempCameraCountdownVal", 0);
        PlayerPrefs.SetInt("CameraCountdownDone", PlayerPrefs.GetInt("File" + CurrentFile + "CameraCountdownDone"));
        PlayerPrefs.SetString("PastSong", "");
        PlayerPrefs.SetString("PastScene", "Load Scene");
        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);

        // FileName<n> is rewritten from string 0 of the slot set; other slot numbers write no
        // name.
        switch (CurrentFile)
        {
            case 1:
                PlayerPrefs.SetString("FileName1", File1Lists.StringsList[0].Text);
                break;
            case 2:
                PlayerPrefs.SetString("FileName2", File2Lists.StringsList[0].Text);
                break;
            case 3:
                PlayerPrefs.SetString("FileName3", File3Lists.StringsList[0].Text);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("CanLoadScenes", 1);
    }

    /// <summary>
    /// Like LoadGameFunction, but it reads the slot's ActiveCheckpoint at general 69: when nonzero
    /// the checkpoint set replaces the slot set just copied and the checkpoint scene in string 4 is
    /// requested; when zero the saved scene in string 1. Background loading is raised to High and
    /// is not set back by this method or its finisher.
    /// </summary>
    public void QuickLoadGameFunction()
    {
        PlayerPrefs.SetInt("CanLoadScenes", 0);

        int FileCheckpoint = 0;
        string SceneLeft = "";
        string CheckpointScene = "";

        switch (CurrentFile)
        {
            case 1:
                FileCheckpoint = File1Lists.GeneralList[69].PrefValue;
                SceneLeft = File1Lists.StringsList[1].Text;
                CheckpointScene = File1Lists.StringsList[4].Text;
                MakeRunningListM(File1Lists);
                break;
            case 2:
                FileCheckpoint = File2Lists.GeneralList[69].PrefValue;
                SceneLeft = File2Lists.StringsList[1].Text;
                CheckpointScene = File2Lists.StringsList[4].Text;
                MakeRunningListM(File2Lists);
                break;
            case 3:
                FileCheckpoint = File3Lists.GeneralList[69].PrefValue;
                SceneLeft = File3Lists.StringsList[1].Text;
                CheckpointScene = File3Lists.StringsList[4].Text;
                MakeRunningListM(File3Lists);
                break;
            default:
                break;
        }

        CurrFabState = FabbingStates.QuickLoading;

        Application.backgroundLoadingPriority = ThreadPriority.High;

        // A slot outside 1 to 3 keeps FileCheckpoint at 0 and requests an empty scene name.
        if (FileCheckpoint == 0)
        {
            Trackingtong.CheckIfCanLoadM(SceneLeft, LaggedSceneLoaderScr.FiltertModes.Black);
        }
        else
        {
            // Copying the checkpoint set second leaves the running set equal to the checkpoint's.
            MakeRunningListM(CheckpointLists);
            Trackingtong.CheckIfCanLoadM(CheckpointScene, LaggedSceneLoaderScr.FiltertModes.Black);
        }
        CommitRunningListM();
    }

    /// <summary>
    /// Finisher for QuickLoading: reads the slot's position 69 again, giving the same choice as the
    /// start method as long as the slot set has not changed in between. With a checkpoint, the
    /// running set's checkpoint scene and spawn point are written under their own titles and the
    /// spawn point becomes the past scene; otherwise the past scene is Load Scene.
    /// </summary>
    void QuickLoadGameFabEnderM()
    {
        Physics.gravity = new Vector3(0, -0.92f, 0);
        int FileCheckpoint = 0;

        switch (CurrentFile)
        {
            case 1:
                FileCheckpoint = File1Lists.GeneralList[69].PrefValue;
                break;
            case 2:
                FileCheckpoint = File2Lists.GeneralList[69].PrefValue;
                break;
            case 3:
                FileCheckpoint = File3Lists.GeneralList[69].PrefValue;
                break;
            default:
                break;
        }

        if (FileCheckpoint == 0)
        {
            PlayerPrefs.SetString("PastScene", "Load Scene");
        }
        else
        {
            PlayerPrefs.SetString(RunningLists.StringsList[4].Title, RunningLists.StringsList[4].Text);                                                          //Sets the action of the checkpoint scene stuff
            PlayerPrefs.SetString(RunningLists.StringsList[5].Title, RunningLists.StringsList[5].Text);                                                          //Sets the action of the checkpoint spawnpoint stuff
            PlayerPrefs.SetString("PastScene", RunningLists.StringsList[5].Text);
        }

        switch (CurrentFile)
        {
            case 1:
                PlayerPrefs.SetString("FileName1", File1Lists.StringsList[0].Text);
                break;
            case 2:
                PlayerPrefs.SetString("FileName2", File2Lists.StringsList[0].Text);
                break;
            case 3:
                PlayerPrefs.SetString("FileName3", File3Lists.StringsList[0].Text);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("CanLoadScenes", 1);
    }

    /// <summary>
    /// Moves the slot's camera countdown back to the bare keys, resets the past song and scene,
    /// reads the bare ActiveCheckpoint and re-reads the slot number from PlayerPrefs; with no
    /// active checkpoint it hands off to ContinueNoCheckLoad.
    /// </summary>
    void ContinueCheckLoad()
    {
        Physics.gravity = new Vector3(0, -0.92f, 0);
        PlayerPrefs.SetFloat("CameraCountdownVal", PlayerPrefs.GetFloat("File" + CurrentFile + "CameraCountdownVal"));
        PlayerPrefs.SetFloat("TempCameraCountdownVal", 0);
        PlayerPrefs.SetInt("CameraCountdownDone", PlayerPrefs.GetInt("File" + CurrentFile + "CameraCountdownDone"));
        PlayerPrefs.SetString("PastSong", "");
        PlayerPrefs.SetString("PastScene", "Load Scene");
        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
        int CheckPoint = PlayerPrefs.GetInt("ActiveCheckpoint");
        Application.backgroundLoadingPriority = ThreadPriority.High;
        CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");

        if (CheckPoint == 0)
        {
            ContinueNoCheckLoad();
        }
        else
        {
            ContinueCheckLoad();
        }
    }

    /// <summary>
    /// Copies every general, enemy, bribe and coin value from the slot's &lt;name&gt;File&lt;n&gt;
    /// key to the bare &lt;name&gt; key, 1095 + 500 + 500 + 3500 = 5595 keys, with 0 for any key
    /// never written; then burst energy and camera state, and finally loads the saved scene with
    /// Application.LoadLevel itself, without the commit prefab or CanLoadScenes.
    /// </summary>
    void ContinueNoCheckLoad()
    {
        for (int i = 0; i < PrefList.Count; i++)
        {
            // Key example: in slot 1, CanUseSword receives the value of CanUseSwordFile1.
            PlayerPrefs.SetInt(PrefList[i].PrefName, PlayerPrefs.GetInt(PrefList[i].PrefName + "File" + CurrentFile));
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            PlayerPrefs.SetInt(EnemiesList[i].PrefName, PlayerPrefs.GetInt(EnemiesList[i].PrefName + "File" + CurrentFile));
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName, PlayerPrefs.GetInt(EnemiesBribeList[i].PrefName + "File" + CurrentFile));
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            PlayerPrefs.SetInt(CoinsList[i].PrefName, PlayerPrefs.GetInt(CoinsList[i].PrefName + "File" + CurrentFile));
        }

        // The bare burst-energy keys take the slot's values, the reverse of the copy in
        // GameSaveFunction.
        PlayerPrefs.SetFloat("TempMaxBurstEnergy", PlayerPrefs.GetFloat("TempMaxBurstEnergyFile" + CurrentFile));
        PlayerPrefs.SetFloat("TempCurrBurstEnergy", PlayerPrefs.GetFloat("TempCurrBurstEnergyFile" + CurrentFile));

        if (Physics.gravity.y != -0.92f)
        {
            Physics.gravity = new Vector3(Physics.gravity.x, -0.92f, Physics.gravity.z);
        }

        PlayerPrefs.SetFloat("CameraCountdownVal", PlayerPrefs.GetFloat("File" + CurrentFile + "CameraCountdownVal"));
        PlayerPrefs.SetFloat("TempCameraCountdownVal", 0);
        PlayerPrefs.SetInt("CameraCountdownDone", PlayerPrefs.GetInt("File" + CurrentFile + "CameraCountdownDone"));
        PlayerPrefs.SetString("PastSong", "");
        PlayerPrefs.SetString("PastScene", "Load Scene");
        PlayerPrefs.SetInt("NextSceneSpecialSong", 0);

        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        // The scene comes straight from PlayerPrefs, not from the slot set's string 1.
        Application.LoadLevel(PlayerPrefs.GetString("File" + CurrentFile + "SaveScene"));
    }

    /// <summary>
    /// Starts a checkpoint save: flags CheckPointSave 1, copies the bare burst energy to the
    /// checkpoint keys and spawns the save prefab. Unlike GameSaveFunction it copies no health,
    /// money or scene here.
    /// </summary>
    public void CheckpointSaveFunction()
    {
        PlayerPrefs.SetInt("CheckPointSave", 1);
        PlayerPrefs.SetInt("CanLoadScenes", 0);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        // ListFillWithPrefsM does not read these two keys; its floats come from
        // TempMaxBurstEnergyFile<n> and TempCurrBurstEnergyFile<n> in both modes.
        PlayerPrefs.SetFloat("CheckpointTempMaxBurstEnergy", PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
        PlayerPrefs.SetFloat("CheckpointTempCurrBurstEnergy", PlayerPrefs.GetFloat("TempCurrBurstEnergy"));
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        Trackingtong.SpawnSaveFab();
    }

    // The saver is done: a hard save fills its file's lists from the file's prefs it wrote, a checkpoint
    // the checkpoint lists and its file's lists (which then continue from it) from the running prefs
    // it copied, with the player's health, status, money and bag from the file's prefs it wrote; the
    // running list follows, both save files are written, and scenes stay closed till the file saver is done.
    public void SavingPrefabEnderM(RunningListCommiterFabScr.Modes Mode)
    {
        // In slot 2 a hard save reads CanUseSwordFile2; a checkpoint save empties the suffix and
        // reads the bare CanUseSword.
        string FileSuffix = "File" + CurrentFile;

        if (Mode == RunningListCommiterFabScr.Modes.Checkpoint)
        {
            FileSuffix = "";
            CheckpointLists = ListFillWithPrefsM(FileSuffix);
        }

        // For a slot outside 1 to 3 no slot set is refreshed, but the running set is still rebuilt
        // and the file written.
        switch (CurrentFile)
        {
            case 1:
                File1Lists = ListFillWithPrefsM(FileSuffix);
                break;
            case 2:
                File2Lists = ListFillWithPrefsM(FileSuffix);
                break;
            case 3:
                File3Lists = ListFillWithPrefsM(FileSuffix);
                break;
            default:
                break;
        }

        // The running set comes from its own read of PlayerPrefs, a separate set with the same
        // values as the slot set.
        MakeRunningListM(ListFillWithPrefsM(FileSuffix));
        GameFileSavingM();
        PlayerPrefs.SetInt("CanLoadScenes", 0);
        Trackingtong.SpawnFileSaverFab();
    }

    /// <summary>
    /// Builds a new set from PlayerPrefs. Strings and floats read the template name with "___"
    /// replaced by the slot number but keep the template name, so in slot 3 File___SaveScene reads
    /// File3SaveScene and stays titled File___SaveScene until MakeRunningListM renames it. Integer
    /// lists read &lt;name&gt; + FileSuffix. Keys never written read as 0, 0.0 or an empty string.
    /// </summary>
    SaveFileBuilderClass ListFillWithPrefsM(string FileSuffix)
    {
        SaveFileBuilderClass Filled = new SaveFileBuilderClass();

        // Names without the marker, such as CheckPointScene and PastScene, read the same bare key
        // in every slot and mode.
        Filled.StringsList = StringsList.ConvertAll(Entry => new StringsBuilder(Entry.Title, PlayerPrefs.GetString(Entry.Title.Replace("___", CurrentFile.ToString()))));
        Filled.FloatsList = FloatsList.ConvertAll(Entry => new FloatsBuilder(Entry.ParamName, PlayerPrefs.GetFloat(Entry.ParamName.Replace("___", CurrentFile.ToString()))));
        // The entry keeps the bare template name; only the key read carries the suffix.
        Filled.GeneralList = PrefList.ConvertAll(Entry => new PrefsBuilderScript(Entry.PrefName, PlayerPrefs.GetInt(Entry.PrefName + FileSuffix)));
        Filled.EnemyList = EnemiesList.ConvertAll(Entry => new PrefsBuilderScript(Entry.PrefName, PlayerPrefs.GetInt(Entry.PrefName + FileSuffix)));
        Filled.BribeList = EnemiesBribeList.ConvertAll(Entry => new PrefsBuilderScript(Entry.PrefName, PlayerPrefs.GetInt(Entry.PrefName + FileSuffix)));
        Filled.CoinList = CoinsList.ConvertAll(Entry => new PrefsBuilderScript(Entry.PrefName, PlayerPrefs.GetInt(Entry.PrefName + FileSuffix)));

        foreach (int Entry in new int[] { 17, 18, 21, 25 }) //Health, status, money and bag: the saver writes them to the file's prefs in both modes
        {
            Filled.GeneralList[Entry].PrefValue = PlayerPrefs.GetInt(PrefList[Entry].PrefName + "File" + CurrentFile);
        }

        // Inventory length and slots always come from the slot's keys, so the length matches the
        // count just put at position 25.
        for (int i = 0; i < PlayerPrefs.GetInt("TempInventorySlotsFile" + CurrentFile); i++)
        {
            Filled.InventList.Add(new PrefsBuilderScript("TempInventorySlot" + i, PlayerPrefs.GetInt("TempInventorySlot" + i + "File" + CurrentFile)));
        }

        return Filled;
    }

    /// <summary>
    /// Starts a checkpoint load: the checkpoint set becomes the running set in either branch, and
    /// its own position 69 only decides the scene, the checkpoint scene in string 4 when nonzero
    /// and the scene in string 1 otherwise. Background loading is raised to High, and the finisher
    /// is CheckLoadGameFabEnderM.
    /// </summary>
    public void CheckpointLoadFunction()
    {
        PlayerPrefs.SetInt("CanLoadScenes", 0);

        string SceneLeft = "";
        string CheckpointScene = "";
        string SpawnPoint = "";

        // Reads from CheckpointLists, not from the current slot's set as quick load does.
        int FileCheckpoint = CheckpointLists.GeneralList[69].PrefValue;
        SceneLeft = CheckpointLists.StringsList[1].Text;
        CheckpointScene = CheckpointLists.StringsList[4].Text;
        SpawnPoint = CheckpointLists.StringsList[5].Text;

        CurrFabState = FabbingStates.CheckpointLoad;
        
        Application.backgroundLoadingPriority = ThreadPriority.High;

        if (FileCheckpoint == 0)
        {
            MakeRunningListM(CheckpointLists);
            Trackingtong.CheckIfCanLoadM(SceneLeft, LaggedSceneLoaderScr.FiltertModes.Black);
        }
        else
        {
            MakeRunningListM(CheckpointLists);
            Trackingtong.CheckIfCanLoadM(CheckpointScene, LaggedSceneLoaderScr.FiltertModes.Black);
        }
        // The commit prefab follows the scene request, as in every other start method.
        CommitRunningListM();
    }

    /// <summary>
    /// Finisher for CheckpointLoad: always writes the running set's checkpoint scene and spawn
    /// point under their titles and takes the spawn point as the past scene, whatever position 69
    /// holds, then writes the slot name back to FileName&lt;n&gt; and reopens scene loading.
    /// </summary>
    void CheckLoadGameFabEnderM()
    {
        Physics.gravity = new Vector3(0, -0.92f, 0);
        int FileCheckpoint = 0;

        switch (CurrentFile)
        {
            case 1:
                FileCheckpoint = File1Lists.GeneralList[69].PrefValue;
                break;
            case 2:
                FileCheckpoint = File2Lists.GeneralList[69].PrefValue;
                break;
            case 3:
                FileCheckpoint = File3Lists.GeneralList[69].PrefValue;
                break;
            default:
                break;
        }
        PlayerPrefs.SetString(RunningLists.StringsList[4].Title, RunningLists.StringsList[4].Text);//Sets the action of the checkpoint scene stuff
        PlayerPrefs.SetString(RunningLists.StringsList[5].Title, RunningLists.StringsList[5].Text);//Sets the action of the checkpoint spawnpoint stuff
        PlayerPrefs.SetString("PastScene", RunningLists.StringsList[5].Text);

        switch (CurrentFile)
        {
            case 1:
                PlayerPrefs.SetString("FileName1", File1Lists.StringsList[0].Text);
                break;
            case 2:
                PlayerPrefs.SetString("FileName2", File2Lists.StringsList[0].Text);
                break;
            case 3:
                PlayerPrefs.SetString("FileName3", File3Lists.StringsList[0].Text);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("CanLoadScenes", 1);
    }

    /// <summary>
    /// Clears the current slot: its set returns to the templates, every general default is written
    /// to &lt;name&gt;File&lt;n&gt;, and the saved scene key is emptied; the name key is emptied
    /// only in the main menu. Enemy, bribe and coin keys and the set's inventory are left as they
    /// are, and the file on disk changes only at the next GameFileSavingM.
    /// </summary>
    public void FileDeleteFunction()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        switch (CurrentFile)
        {
            case 1:
                ListFillWithBaseM(ref File1Lists);
                break;
            case 2:
                ListFillWithBaseM(ref File2Lists);
                break;
            case 3:
                ListFillWithBaseM(ref File3Lists);
                break;
            default:
                break;
        }

        // Defaults come from the templates, so the slot's keys match a fresh new game.
        for (int i = 0; i < PrefList.Count; i++)
        {
            PlayerPrefs.SetInt(PrefList[i].PrefName + "File" + CurrentFile, PrefList[i].PrefValue);
        }

        if (Application.loadedLevelName == "Main Menu")
        {
            // Outside the main menu the slot keeps its FileName<n> value.
            PlayerPrefs.SetString("FileName" + CurrentFile, "");
        }

        PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", "");
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
    }

    /// <summary>
    /// Logs every Checkpoint&lt;name&gt; value for the four integer templates, 5595 lines with
    /// values only and no names.
    /// </summary>
    void CheckLogThePrefM()
    {
        for (int i = 0; i < PrefList.Count; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("Checkpoint" + PrefList[i].PrefName));
        }

        for (int i = 0; i < EnemiesList.Count; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("Checkpoint" + EnemiesList[i].PrefName));
        }

        for (int i = 0; i < EnemiesBribeList.Count; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("Checkpoint" + EnemiesBribeList[i].PrefName));
        }

        for (int i = 0; i < CoinsList.Count; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("Checkpoint" + CoinsList[i].PrefName));
        }
    }

    /// <summary>
    /// Logs the bare &lt;name&gt; values of the same four templates through LogListM.
    /// </summary>
    void LogThePrefM()
    {
        LogListM(PrefList);
        LogListM(EnemiesList);
        LogListM(EnemiesBribeList);
        LogListM(CoinsList);
    }

    /// <summary>
    /// Logs No List for an empty list; otherwise one value per entry without its name, so a line's
    /// position in the log is the only link to its entry.
    /// </summary>
    void LogListM(List<PrefsBuilderScript> Lister)
    {
        if (Lister.Count == 0)
        {
            Debug.Log("No List");
        }
        else
        {
            for (int i = 0; i < Lister.Count; i++)
            {
                Debug.Log(PlayerPrefs.GetInt(Lister[i].PrefName));
            }
        }
    }
}
