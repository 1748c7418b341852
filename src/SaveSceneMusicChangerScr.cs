/*
 * Jukebox that lets the player open a music selection. Trigger events record whether the player is
 * inside and cache the player's Explore_Movement. Update does nothing until a music box has been
 * found; after that it keeps the note particles in step with the music box's AudioSource and runs
 * a two-state machine. In Idle, an interact press locks the player into Interacting and activates
 * the selection object; in BeingUsed, that lock is held until QuitSelectionM returns the player to
 * Exploring and the jukebox to Idle.
 */
using UnityEngine;

public class SaveSceneMusicChangerScr : MonoBehaviour {
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator Minator;
    public string OnAnim;
    public string OffAnim;
    public GameObject InteractIcon;
    public GameObject SelectingObjt;
    public MusicBoxScript MuscScr;
    public ParticleSystem[] Noters;
    /// <summary>
    /// Set by the trigger callbacks and read by IdleM to show the icon and allow interaction.
    /// </summary>
    public bool PlayerHere;
    public enum Staters{Idle,BeingUsed}
    public Staters CurrState;
    public enum AnimStates{On,Off}
    public AnimStates AnimState;
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player and its Explore_Movement are cached only on the first entry; later
            // entries just set PlayerHere.
            if (PlayerS == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    void Awake() {
        
    }
	// Use this for initialization
	void Start () {
        PlayerHere = false;
        Minator = GetComponent<tk2dSpriteAnimator>();
        InteractIcon.SetActive(false);
        CurrState = Staters.Idle;
        // The selection object's SaveAlbumManagerSCr is initialised here, before IdleM ever
        // activates that object.
        SelectingObjt.GetComponent<SaveAlbumManagerSCr>().Starter();
	}
	
	// Update is called once per frame
	void Update () {
        // The lookup is retried every frame, and the notes and the state machine stay idle until
        // it succeeds.
        if (MuscScr == null)
        { 
            MuscScr = Trackingtong.MusicBoxFinder(); 
        }
        else {
            NotesManagerM();

            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.BeingUsed:
                    BeingUsedM();
                    break;
            }
        }
	}

    /// <summary>
    /// The particles follow AudioSource.isPlaying every frame; Play or Stop is only called on a
    /// mismatch, so running systems are not restarted each frame.
    /// </summary>
    void NotesManagerM() {
        
            if (MuscScr.GetComponent<AudioSource>().isPlaying)
            {
                for (int i = 0; i < Noters.Length; i++)
                {
                    if (!Noters[i].isPlaying)
                    {
                        Noters[i].Play();
                    }
                }
            }
            else
            {
                for (int i = 0; i < Noters.Length; i++)
                {
                    if (Noters[i].isPlaying)
                    {
                        Noters[i].Stop();
                    }
                }
            }
        
    }

    
    void AnimStaterM() {
        if (MuscScr == null)
        {
            MuscScr = Trackingtong.MusicBoxFinder();
        }
        else
        {
            if (MuscScr.GetComponent<AudioSource>().volume <= .0075f)
            {
                if (AnimState != AnimStates.Off)
                { AnimState = AnimStates.Off; }
                
            }
            else
            {
                if (AnimState != AnimStates.On)
                { AnimState = AnimStates.On; }
                    
            }
        }
        switch (AnimState) {
            case AnimStates.On:
                Trackingtong.MakeAnimPlay(Minator, OnAnim);
                break;
            case AnimStates.Off:
                Trackingtong.MakeAnimPlay(Minator, OffAnim);
                break;
        }
    }

    void BeingUsedM() {
        // While the selection is open, Interacting is reasserted every frame, so any other change
        // to Over_State is overwritten on the next frame until QuitSelectionM sets Idle.
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    /// <summary>
    /// The interact icon is shown only while the player is inside; an interaction hides it, opens
    /// the selection and switches to BeingUsed.
    /// </summary>
    void IdleM() {
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
        if (PlayerHere)
        {
            // Explorer is set whenever PlayerHere is true, because both are assigned on the first
            // player entry.
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Trackingtong.ActionIconEnabler(InteractIcon, false);
                SelectingObjt.SetActive(true);
                CurrState = Staters.BeingUsed;
            }
        }
    }
    /// <summary>
    /// Returns the player to Exploring and the jukebox to Idle; SelectingObjt is not deactivated
    /// here.
    /// </summary>
    public void QuitSelectionM() {
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Idle;
    }
}
