/*
 * Spawns, recycles and re-places pooled platform objects for the manager. Start creates the pool
 * from PlatFab. Once the player object is found, each Update lets SpawnerM spawn at most one
 * platform per WaitTime while fewer than MaxPlats active tagged platforms exist; a random
 * animation, text and numbered materials are written onto the prefab's DialogPlatformScr first.
 * The first two spawns use fixed positions and every later one a random side. A grab moves one
 * unit from MaxPlats to StoredPlats and recycles the platform, while SpawnGrabbedPlatM reverses
 * that and places a platform beside the player, so their sum stays unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogPlatsSpawnerScr : MonoBehaviour
{
    public DialogPlatsManagerScr PlatsManager;
    /// <summary>
    /// OtherSpriteNames and PerSPriteText are read with the same random index, so entry n of each
    /// belongs together; Sounds[0] is the clip played on every grab and clear.
    /// </summary>
    public List<StringsBuilder> OtherSpriteNames = new List<StringsBuilder>();
    public List<string> PerSPriteText = new List<string>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public PlayerTriPosHandler PosHandler;
    public bool SpawnedFirst;
    public Vector3 FirstSpawnPos;
    public bool SpawnedSecond;
    public Vector3 SecondSpawnPos;
    public bool SpawnedThird;
    [SerializeField] private Component PlatFab;
    /// <summary>
    /// MaxPlats caps how many active tagged platforms SpawnerM allows, and StoredPlats counts the
    /// platforms the player holds; for example 5 and 0 become 4 and 1 after one grab.
    /// </summary>
    public int MaxPlats, StoredPlats;
    int MaxPlatters;
    public float WaitTime;
    /// <summary>
    /// PlatsHeighter is the y height of timed spawns. MaxTime starts at zero, so the first spawn
    /// attempt comes on the first frame after the player is found.
    /// </summary>
    float MaxTime, PlatsHeighter = 0.35f;

    /// <summary>
    /// Limited keeps platforms on the arena's middle lines, turned to their side's angle; Free
    /// places them anywhere in the arena with no rotation.
    /// </summary>
    public enum Modes
    {
        Limited, Free
    }
    GameObject PlayerS;
    Explore_Movement Explorer;
    public string UnknownSpriteName;
    public Modes Mode;
    /// <summary>
    /// Distances beside and above the player where a stored platform is placed; SpawnGrabbedPlatM
    /// maps them onto axes by the player's facing.
    /// </summary>
    [SerializeField] private float PlayerOffsetX, PlayerOffsetY;
    bool IntregityChecked, FirstGrabbed;
    // Start is called before the first frame update
    void Start()
    {
        SpawnedFirst = false;
        SpawnedSecond = false;
        SpawnedThird = false;
        IntregityChecked = false;
        MaxPlatters = MaxPlats;
        ObjectPool.CreatePool(PlatFab);
    }

    // Update is called once per frame
    void Update()
    {
        // The frame that finds the player returns early, and Explorer is fetched from the player
        // on the next frame.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }
        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        SpawnerM();
    }
    private void SpawnerM()
    {
        // The timer is reset whether or not anything spawned, so there is one attempt per
        // WaitTime; with WaitTime 2, a check at 10.1 s allows the next one after 12.1 s.
        if (Time.time > MaxTime)
        {
            float Heighter = 0f;
            // FindGameObjectsWithTag returns only active objects, so recycled platforms free room
            // under the cap, while each grab also lowers the cap by one.
            if (GameObject.FindGameObjectsWithTag("Platform").Length < MaxPlats)
            {
                Heighter = PlatsHeighter;
                // One random index picks both the animation name and the text, keeping each pair
                // matched. They and the numbered materials are written onto PlatFab's own
                // DialogPlatformScr before the spawn below, and only when DialogObjt2 is not null.
                int soundNum = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200);
                DialogPlatformScr OurScr = PlatFab.GetComponent<DialogPlatformScr>();
                OurScr.CanPickup = false;
                if (PlatFab.GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    OurScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    OurScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    SetFirstMatM(PlatFab.GetComponent<DialogPlatformScr>().CoreRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (ActivePlatsCheckerM() + 1).ToString()) as Material);
                    SetFirstMatM(PlatFab.GetComponent<DialogPlatformScr>().OutterRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (ActivePlatsCheckerM() + 1).ToString()) as Material);
                    MakeTextsM(ref PlatFab.GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[soundNum]);
                }
                // The first, second and third spawns happen in that order on successive timer
                // ticks; after all three, every tick uses a random side.
                if (SpawnedFirst && SpawnedSecond && SpawnedThird) NormalPlatsSpawningM(Heighter);
                else if (!SpawnedFirst) SpawnFirstPlatM();
                else if (!SpawnedSecond) SpawnSecondPlatM();
                else if (!SpawnedThird) SpawnThirdPlatM();

            }
            MaxTime = Time.time + WaitTime;
        }
    }

    /// <summary>
    /// The third platform gets a random side like later ones; this method only marks the opening
    /// sequence complete.
    /// </summary>
    private void SpawnThirdPlatM()
    {
        NormalPlatsSpawningM(PlatsHeighter);
        SpawnedThird = true;
    }

    /// <summary>
    /// Both opening platforms are given the Right270 side. In Limited mode they are turned 270
    /// degrees about y to match, while Free mode leaves them unrotated.
    /// </summary>
    private void SpawnSecondPlatM()
    {
        PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
        switch (Mode)
        {
            case Modes.Limited: ObjectPool.Spawn(PlatFab, SecondSpawnPos, Quaternion.Euler(0, 270, 0));
                break;
            case Modes.Free: ObjectPool.Spawn(PlatFab, SecondSpawnPos, Quaternion.Euler(0, 0, 0));
                break;
        }
        SpawnedSecond = true;
    }

    private void SpawnFirstPlatM()
    {
        PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
        switch (Mode)
        {
            case Modes.Limited: ObjectPool.Spawn(PlatFab, FirstSpawnPos, Quaternion.Euler(0, 270, 0));
                break;
            case Modes.Free: ObjectPool.Spawn(PlatFab, FirstSpawnPos, Quaternion.Euler(0, 0, 0));
                break;
        }
        SpawnedFirst = true;
    }

    /// <summary>
    /// The random number selects one of four sides: 0 Normal0, 1 Back180, 2 Left90 and 3 Right270.
    /// In Limited mode, Normal0 and Back180 land at a random x on the MiddleZ line, and Left90 and
    /// Right270 at a random z on the MiddleX line, each turned by its side's angle. Free mode picks
    /// a random x and z for every side and never rotates.
    /// </summary>
    private void NormalPlatsSpawningM(float Heighter)
    {
        int Randomize = Trackingtong.RandomizerMethod(4, 0, 4000);
        switch (Randomize)
        {
            case 0:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Normal0;
                switch (Mode)
                {
                    case Modes.Limited: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, PosHandler.MiddleZ), Quaternion.Euler(0, 0, 0));
                        break;
                    case Modes.Free: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 1:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Back180;
                switch (Mode)
                {
                    case Modes.Limited: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, PosHandler.MiddleZ), Quaternion.Euler(0, 180, 0));
                        break;
                    case Modes.Free: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 2:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Left90;
                switch (Mode)
                {
                    case Modes.Limited: ObjectPool.Spawn(PlatFab, new Vector3(PosHandler.MiddleX, Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 90, 0));
                        break;
                    case Modes.Free: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 3:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
                switch (Mode)
                {
                    case Modes.Limited: ObjectPool.Spawn(PlatFab, new Vector3(PosHandler.MiddleX, Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 270, 0));
                        break;
                    case Modes.Free: ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Writes the same string into every non-null Text in the array; an empty array leaves
    /// everything unchanged.
    /// </summary>
    void MakeTextsM(ref UnityEngine.UI.Text[] Tixts, string Texter)
    {
        if (Tixts.Length != 0)
        {
            for (int i = 0; i < Tixts.Length; i++)
            {
                if (Tixts[i] != null)
                {
                    Tixts[i].text = Texter;
                }
            }
        }
    }
    /// <summary>
    /// Counts active scene objects whose name equals PlatFab's name plus "(Clone)", the name Unity
    /// gives instantiated copies; callers add one to the result to form the material number.
    /// </summary>
    int ActivePlatsCheckerM()
    {
        int Hp = 0;
        List<GameObject> LiganTeddses = new List<GameObject>();
        AddObjtsToListM(ref LiganTeddses, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
        if (LiganTeddses.Count > 0)
        {
            for (int i = 0; i < LiganTeddses.Count; i++)
            {
                if (LiganTeddses[i].transform.name == PlatFab.name + "(Clone)" && LiganTeddses[i].activeInHierarchy) Hp++;
            }
        }
        return Hp;
    }
    private void SetFirstMatM(Renderer Rend, Material Mat)
    {
        Material[] Mats = Rend.sharedMaterials;
        Mats[0] = Mat;
        Rend.sharedMaterials = Mats;
    }
    void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
    {
        if (Arrs.Length != 0)
        {
            for (int i = 0; i < Arrs.Length; i++)
            {
                Objts.Add(Arrs[i]);
            }
        }
    }
    /// <summary>
    /// Acts only when the player holds at least one platform and the position handler is not
    /// Shifting. Every listed platform takes the player's current facing, a new random animation
    /// and text, and materials numbered by list position, so the first entry gets material 1. One
    /// platform is then spawned beside the player.
    /// </summary>
    public void SpawnGrabbedPlatM(List<GameObject> DisPlatters)
    {
        if (StoredPlats > 0 && PosHandler.CurrState != PlayerTriPosHandler.Staters.Shifting)
        {
            for (int i = 0; i < DisPlatters.Count; i++)
            {
                DisPlatters[i].GetComponent<DialogPlatformScr>().PlatformSide = Explorer.CurrRott;
                int soundNum = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200);
                DialogPlatformScr OurScr = DisPlatters[i].GetComponent<DialogPlatformScr>();
                OurScr.CanPickup = false;
                if (DisPlatters[i].GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    OurScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    OurScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    SetFirstMatM(DisPlatters[i].GetComponent<DialogPlatformScr>().CoreRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (i + 1).ToString()) as Material);
                    SetFirstMatM(DisPlatters[i].GetComponent<DialogPlatformScr>().OutterRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (i + 1).ToString()) as Material);
                    MakeTextsM(ref DisPlatters[i].GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[soundNum]);
                }
            }
            // The offset follows the player's facing: Normal0 uses (X, Y, 0), Left90 (0, Y, -X),
            // Back180 (-X, Y, 0) and Right270 (0, Y, X). With PlayerOffsetX at 1.5 and Normal0 the
            // platform sits 1.5 along x, or -1.5 when Explorer.left flips the sign.
            switch (Explorer.CurrRott)
            {
                case Explore_Movement.PlayerRotts.Normal0: BasePlayerSpawningM(PlayerOffsetX, PlayerOffsetY, 0, true);
                    break;
                case Explore_Movement.PlayerRotts.Left90: BasePlayerSpawningM(0, PlayerOffsetY, -PlayerOffsetX, true);
                    break;
                case Explore_Movement.PlayerRotts.Back180: BasePlayerSpawningM(-PlayerOffsetX, PlayerOffsetY, 0, true);
                    break;
                case Explore_Movement.PlayerRotts.Right270: BasePlayerSpawningM(0, PlayerOffsetY, PlayerOffsetX, true);
                    break;
            }
            // Reverses the bookkeeping of a grab, so MaxPlats plus StoredPlats stays the same.
            MaxPlats++;
            StoredPlats--;
        }
    }
    void BasePlayerSpawningM(float OffsetterX, float OffsetterY, float OffsetterZ)
    {
        Vector3 heI = PlayerS.transform.position;
        if (Explorer.left) { OffsetterX *= -1; OffsetterZ *= -1; }
        Vector3 offseT = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 superspawnPos = heI + offseT;
        Vector3 PlayerRot = PlayerS.transform.rotation.eulerAngles;
        if (superspawnPos.x <= PosHandler.MinX || superspawnPos.x >= PosHandler.MaxX ||
                        superspawnPos.z <= PosHandler.MinZ || superspawnPos.z >= PosHandler.MaxZ)
            superspawnPos = new Vector3(heI.x, superspawnPos.y, heI.z);
        ObjectPool.Spawn(PlatFab, superspawnPos, Quaternion.Euler(PlayerRot.x, PlayerRot.y + 180, PlayerRot.z));
        PLatsIntegrityCheckerM();
    }
    /// <summary>
    /// Works only after the first grab. It finds the first active tagged object held in no manager
    /// slot and writes it, with its DialogPlatformScr, into any slot whose object sits in another
    /// slot at that moment. If slots 0 and 2 both hold one object, slot 0 is replaced, and slot 2,
    /// no longer duplicated, keeps its object.
    /// </summary>
    void PLatsIntegrityCheckerM()
    {
        if (FirstGrabbed && !IntregityChecked)
        {
            bool GotHappn = false;
            bool GotBaba = false;
            GameObject[] Boings = GameObject.FindGameObjectsWithTag("Platform");
            int Baab = 0;
            for (int i = 0; i < Boings.Length; i++)
            {
                bool FlatteningMethod = true;
                for (int o = 0; o < PlatsManager.Platters.Length; o++)
                {
                    if (Boings[i] == PlatsManager.Platters[o])
                    {
                        FlatteningMethod = false; break;
                    }
                }
                if (FlatteningMethod) { Baab = i; GotHappn = true; break; }
            }
            if (GotHappn)
            {
                for (int i = 0; i < PlatsManager.Platters.Length; i++)
                {
                    for (int o = PlatsManager.Platters.Length - 1; o >= 0; o--)
                    {
                        if (PlatsManager.Platters[o] == PlatsManager.Platters[i] && o != i)
                        { PlatsManager.Platters[i] = Boings[Baab]; PlatsManager.PlatScripters[i] = Boings[Baab].GetComponent<DialogPlatformScr>(); break; }
                    }
                    if (GotBaba) { IntregityChecked = true; Boings[Baab].transform.rotation = PlayerS.transform.rotation; Boings[Baab].GetComponent<DialogPlatformScr>().PlatformSide = Explorer.CurrRott; break; }
                }
            }
        }
    }
    /// <summary>
    /// Places PlatFab at the player's position plus the offset, with x and z negated when
    /// Explorer.left is set. If the result reaches or passes any arena bound, for example x at or
    /// above MaxX, the platform falls back to the player's own x and z but keeps the raised height.
    /// The rotation copies the player's, plus 180 degrees about y when Use180 is true.
    /// </summary>
    void BasePlayerSpawningM(float OffsetterX, float OffsetterY, float OffsetterZ, bool Use180)
    {
        Vector3 heI = PlayerS.transform.position;
        if (Explorer.left) { OffsetterX *= -1; OffsetterZ *= -1; }
        Vector3 offseT = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 superspawnPos = heI + offseT;
        Vector3 PlayerRot = PlayerS.transform.rotation.eulerAngles;
        if (superspawnPos.x <= PosHandler.MinX || superspawnPos.x >= PosHandler.MaxX ||
                        superspawnPos.z <= PosHandler.MinZ || superspawnPos.z >= PosHandler.MaxZ)
            superspawnPos = new Vector3(heI.x, superspawnPos.y, heI.z);
        ObjectPool.Spawn(PlatFab, superspawnPos, Quaternion.Euler(PlayerRot.x, PlayerRot.y + (Use180 ? 180 : 0), PlayerRot.z));
        PLatsIntegrityCheckerM();
    }
    void BasePlayerSpawning2M(float OffsetterX, float OffsetterY, float OffsetterZ, bool Use180)
    {
        Vector3 heI = PlayerS.transform.position;
        if (Explorer.left) { OffsetterX *= -1; OffsetterZ *= -1; }
        Vector3 offseT = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 superspawnPos = heI + offseT;
        Vector3 PlayerRot = PlayerS.transform.rotation.eulerAngles;
        if (superspawnPos.x <= PosHandler.MinX || superspawnPos.x >= PosHandler.MaxX ||
                        superspawnPos.z <= PosHandler.MinZ || superspawnPos.z >= PosHandler.MaxZ)
            superspawnPos = new Vector3(heI.x, superspawnPos.y, heI.z);
        ObjectPool.Spawn(PlatFab, superspawnPos, Quaternion.Euler(PlayerRot.x, PlayerRot.y + (Use180 ? -180 : 0), PlayerRot.z));
        PLatsIntegrityCheckerM();
    }
    /// <summary>
    /// Does nothing unless at least one active tagged platform exists. The first-grab path runs
    /// when it has not run before, the manager has set GrabbedFirst, and the grabbed object is
    /// OverManager.InitialPlat; every other grab is a normal one.
    /// </summary>
    public void PlatGrabberM(GameObject GrabPlat)
    {
        if (GameObject.FindGameObjectsWithTag("Platform").Length != 0)
        {
            if (!FirstGrabbed)
            {
                if (PlatsManager.GrabbedFirst)
                {
                    if (GrabPlat == PlatsManager.OverManager.InitialPlat) FirstPlatGrabbingM(GrabPlat);
                    else NormalPlatGrabbingM(GrabPlat);
                }
                else NormalPlatGrabbingM(GrabPlat);
            }
            else NormalPlatGrabbingM(GrabPlat);
        }
    }
    /// <summary>
    /// The loop only acts if GrabPlat is among the active tagged objects. The initial platform is
    /// destroyed rather than recycled, and a new pooled platform is spawned and recycled at once so
    /// that manager slot 0 holds a pool object in its place.
    /// </summary>
    private void FirstPlatGrabbingM(GameObject GrabPlat)
    {
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Platform"))
        {
            if (g == GrabPlat)
            {
                MaxPlats--;
                StoredPlats++;
                Destroy(GrabPlat);
                GameObject HpName = ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), 0,
                    PosHandler.MiddleZ), Quaternion.Euler(0, 0, 0)).gameObject;
                ObjectPool.Recycle(HpName.transform);
                PlatsManager.Platters[0] = HpName; Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                // From here on every grab goes through NormalPlatGrabbingM, and
                // PLatsIntegrityCheckerM starts doing work.
                FirstGrabbed = true;
                break;
            }
        }
    }
    private IEnumerator FirstPlaterFillingM()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject[] platters = GameObject.FindGameObjectsWithTag("Platform");
        Debug.Log(platters.Length);
        int HpMan = 0;
        for (int i = 0; i < platters.Length; i++)
        {
            bool ThugGoThai = true;
            for (int u = 0; u < PlatsManager.Platters.Length; u++)
            {
                if (platters[i] == PlatsManager.Platters[u])
                {
                    ThugGoThai = false; break;
                }
            }
            if (ThugGoThai) HpMan = i;
        }
        for (int i = 0; i < PlatsManager.Platters.Length; i++)
        {
            if (PlatsManager.Platters[i] == null)
            {
                PlatsManager.Platters[i] = platters[HpMan];
                PlatsManager.PlatScripters[i] = platters[HpMan].GetComponent<DialogPlatformScr>();
                break;
            }
        }
        ObjectPool.Recycle(platters[HpMan].transform);
    }

    /// <summary>
    /// Acts only if GrabPlat is among the active tagged objects. Its animation, text and materials
    /// are rerolled before it goes back to the pool, and one unit moves from MaxPlats to
    /// StoredPlats.
    /// </summary>
    private void NormalPlatGrabbingM(GameObject GrabPlat)
    {
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Platform"))
        {
            if (g == GrabPlat)
            {
                int soundNum = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200);
                MaxPlats--;
                StoredPlats++;
                DialogPlatformScr OurScr = GrabPlat.GetComponent<DialogPlatformScr>();
                OurScr.CanPickup = false;
                if (GrabPlat.GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    OurScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    OurScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                    SetFirstMatM(GrabPlat.GetComponent<DialogPlatformScr>().CoreRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (ActivePlatsCheckerM() + 1).ToString()) as Material);
                    SetFirstMatM(GrabPlat.GetComponent<DialogPlatformScr>().OutterRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (ActivePlatsCheckerM() + 1).ToString()) as Material);
                    MakeTextsM(ref GrabPlat.GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[soundNum]);
                }
                ObjectPool.Recycle(GrabPlat.transform);
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                break;
            }
        }
    }
    /// <summary>
    /// Recycles every active tagged platform, rerolling its content with materials numbered by its
    /// position in the found array, then sets MaxPlats to the number recycled; three active
    /// platforms leave MaxPlats at 3. With no tagged platform found, MaxPlats is unchanged, and
    /// StoredPlats is never touched.
    /// </summary>
    public void ClearPlatsM()
    {
        GameObject[] platsterss = GameObject.FindGameObjectsWithTag("Platform");
        if (platsterss.Length != 0)
        {
            int HpMan = 0;
            for (int i = 0; i < platsterss.Length; i++)
            {
                if (platsterss[i].activeInHierarchy)
                {
                    int soundNum = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200);
                    DialogPlatformScr OurScr = platsterss[i].GetComponent<DialogPlatformScr>();
                    OurScr.CanPickup = false;
                    if (platsterss[i].GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                    {
                        OurScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                        OurScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[soundNum].Text;
                        SetFirstMatM(platsterss[i].GetComponent<DialogPlatformScr>().CoreRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (i + 1).ToString()) as Material);
                        SetFirstMatM(platsterss[i].GetComponent<DialogPlatformScr>().OutterRend, Resources.Load("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (i + 1).ToString()) as Material);
                        MakeTextsM(ref platsterss[i].GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[soundNum]);
                    }
                    ObjectPool.Recycle(platsterss[i].transform);
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    HpMan++;
                }
            }
            MaxPlats = HpMan;
        }
    }
}
