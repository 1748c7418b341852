/*
 * Keeps a fixed-size table of the scene's "Platform"-tagged objects, pairs each slot with a shadow
 * object, and turns the player's interaction into calls on DialogPlatsSpawnerScr. Awake sizes the
 * table from the spawner's MaxPlats. Each frame it waits for the player's Explore_Movement, fills
 * empty slots, caches each platform's DialogPlatformScr, handles grabbing or placing, and updates
 * shadows. Slot i of Platters, PlatScripters, Shadows and ShadowsScrs all describe the same
 * platform, so the arrays are indexed in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogPlatsManagerScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public TheEndsFightManagerScr OverManager;
    public bool GrabbedFirst;
    public DialogPlatsSpawnerScr Spawner;
    public GameObject[] Platters, Shadows;
    public Player3DShadowScr[] ShadowsScrs;
    public DialogPlatformScr[] PlatScripters;
    Explore_Movement Explorer;
    bool Limited;
    /// <summary>
    /// Set by CheckIfOneIsGrabableM and read straight after to pick the platform that is grabbed.
    /// </summary>
    int PlatNumber;
    void Awake()
    {
        MakeArrayM();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
            return;
        }
        // Scripts are refreshed before the grab checks so those checks read the current slot
        // contents.
        if (CheckIfArrayFullM()) { CheckIfScriptersFullM(); PressControlM(); PlatsShadowSettingM(); }
    }
    void PlatsShadowSettingM()
    {
        bool PlatsActive = false;
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] != null && Platters[i].activeInHierarchy)
            {
                PlatsActive = true; break;
            }
        }
        // With no active platform at all, every shadow is switched off in one call and the
        // per-slot pass is skipped.
        if (!PlatsActive)
        {
            Trackingtong.ObjectCheckDisabler(Shadows);
            return;
        }
        // Shadow i follows platform i, so Shadows needs at least as many entries as Platters.
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] != null)
            {
                if (Platters[i].activeInHierarchy)
                {
                    if (ShadowsScrs[i].Target != Platters[i])
                    {
                        ShadowsScrs[i].Target = Platters[i];
                    }
                    Trackingtong.ObjectCheckEnabler(Shadows[i]);
                }
                else Trackingtong.ObjectCheckDisabler(Shadows[i]);
            }
            else Trackingtong.ObjectCheckDisabler(Shadows[i]);
        }
    }
    void PressControlM()
    {
        // Limited is cleared once joystick button 2 reads as released, and it is set again after
        // every interaction below.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2") && Limited)
        {
            Limited = false;
        }
        if (Trackingtong.CheckIfCanInteractNoStill(Explorer))
        {
            // A pickable active platform is grabbed first; only when none exists does the press
            // place a stored one.
            if (CheckIfOneIsGrabableM())
            {
                if (!GrabbedFirst)
                {
                    if (OverManager != null)
                    {
                        if (CheckWhichIsGrabableM() == OverManager.InitialPlat) { GrabbedFirst = true; Spawner.PlatGrabberM(Platters[PlatNumber]); }
                        else
                            Spawner.PlatGrabberM(Platters[PlatNumber]);
                    }
                    else Spawner.PlatGrabberM(Platters[PlatNumber]);
                }
                else Spawner.PlatGrabberM(Platters[PlatNumber]);

            }
            else
            {
                // Inactive slots are the platforms sitting in the pool; the spawner prepares all
                // of them before placing one.
                List<GameObject> ConnectedPlatters = new List<GameObject>();
                for (int i = 0; i < Platters.Length; i++)
                {
                    if (Platters[i] != null && !Platters[i].activeInHierarchy)
                    {
                        ConnectedPlatters.Add(Platters[i]);
                    }
                }
                Spawner.SpawnGrabbedPlatM(ConnectedPlatters);
            }
            Limited = true;
        }
    }
    /// <summary>
    /// Uses the same test as CheckIfOneIsGrabableM, so both find the first active, pickable slot in
    /// array order.
    /// </summary>
    GameObject CheckWhichIsGrabableM()
    {
        GameObject Dawimmna = null;
        for (int i = 0; i < PlatScripters.Length; i++)
        {
            if (PlatScripters[i] != null && PlatScripters[i].CanPickup && PlatScripters[i].gameObject.activeInHierarchy) { Dawimmna = PlatScripters[i].gameObject; break; }
        }
        return Dawimmna;
    }
    bool CheckIfOneIsGrabableM()
    {
        bool GOT = false;
        for (int i = 0; i < PlatScripters.Length; i++)
        {
            if (PlatScripters[i] != null && PlatScripters[i].CanPickup && PlatScripters[i].gameObject.activeInHierarchy) { PlatNumber = i; GOT = true; break; }
        }
        return GOT;
    }
    void CheckIfScriptersFullM()
    {
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] != null) { PlatScripters[i] = Platters[i].GetComponent<DialogPlatformScr>(); }
        }
    }
    /// <summary>
    /// Each empty slot takes the first tagged object that no slot holds, so this search never puts
    /// one object in two slots. Returns true when nothing was empty or when at least one slot was
    /// filled.
    /// </summary>
    bool CheckIfArrayFullM()
    {
        bool GOT = true;
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] == null) GOT = false;
        }
        if (!GOT)
        {
            GameObject[] Yanikkis = GameObject.FindGameObjectsWithTag("Platform");
            for (int i = 0; i < Platters.Length; i++)
            {
                if (Platters[i] == null)
                {
                    for (int u = 0; u < Yanikkis.Length; u++)
                    {
                        bool FlagNow = false;
                        for (int o = 0; o < Platters.Length; o++)
                        {
                            if (Platters[o] == Yanikkis[u]) { FlagNow = true; break; }
                        }
                        if (!FlagNow)
                        {
                            Platters[i] = Yanikkis[u]; GOT = true; break;
                        }
                    }
                }
            }
        }
        return GOT;
    }
    void MakeArrayM()
    {
        // Runs in Awake, so Spawner must already be assigned with MaxPlats set; the size then
        // stays fixed while the spawner keeps changing MaxPlats.
        Platters = new GameObject[Spawner.MaxPlats];
        PlatScripters = new DialogPlatformScr[Platters.Length];
        ShadowsScrs = new Player3DShadowScr[Shadows.Length];
        for (int i = 0; i < ShadowsScrs.Length; i++)
        {
            ShadowsScrs[i] = Shadows[i].GetComponent<Player3DShadowScr>();
        }
    }
}
