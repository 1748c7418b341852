/*
 * Save station the player uses inside its trigger. While the CanLoadScenes pref is 1, the action
 * icon shows, and an interact press locks the player, plays the save animation and at once calls
 * GameSaveFunction on the database. A box sound plays once when the sprite reaches the sixth save
 * frame. When the clip completes, the callback spawns "Saved" letters over the player, plays a
 * chime, returns to the idle animation and frees the player.
 */
using UnityEngine;

public class SaveStationScript : MonoBehaviour {
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AudioClip Tiling;
    public AudioClip BatuqueoCaja;
    bool PlayerHere;
    GameObject Player;
    bool Saving;
    tk2dSpriteAnimator Animalia;
    public Vector3 LettersOffset;
    public Component LettersPrefab;
    Explore_Movement Explorer;
    public GameObject ActionIcon;
    public GameObject JukeBox;
    bool sounder;
    tk2dSprite Pritter;
    void OnTriggerEnter(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag =="Player")
        {
            // Explorer is kept after the player leaves (only Player is cleared), so SaveProces
            // also checks the Here flag.
            Explorer = HeIsHere.gameObject.GetComponent<Explore_Movement>();
            PlayerHere = true;
            Player = HeIsHere.gameObject;
        }
    }
    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = false;
            Player = null;
        }
    }
    /// <summary>
    /// Registered by SaveProces; the clip-completed callback ends the save sequence.
    /// </summary>
    void AnimationCompletedAnimalia(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipper) {
        Trackingtong.MakeLetters(Trackingtong.PlayerFindingMethod3(),NumberersSpawnerScr.AdditActs.Saved);
        GetComponent<AudioSource>().PlayOneShot(Tiling);
		Animalia.Play("Save Station Idle");
        Saving = false;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
    }
	// Use this for initialization
	void Start ()
    {
        Animalia = GetComponent<tk2dSpriteAnimator>();
        ObjectPool.CreatePool(LettersPrefab);
	}
	
	// Update is called once per frame
	void Update () {
        if (!PlayerHere) { 
            ActionIcon.SetActive(false); 
        }
        SavingSounds();
        SaveProces(PlayerHere);
	}

    void SavingSounds() {
        if (Pritter == null) { 
            Pritter = GetComponent<tk2dSprite>();
        }
        // sounder makes the box sound play once per save, even though the sprite stays on that
        // frame for several Updates; SaveProces resets it at each new save.
        if (Saving && Pritter.CurrentSprite.name == "Save Station Save 6" && sounder == false) { 
            sounder = !sounder;
            GetComponent<AudioSource>().PlayOneShot(BatuqueoCaja);
        }
    }

    void SaveProces(bool Here)
    {
        if (Explorer!=null) {
            if (Here) {
                // GetInt returns 0 for a missing key, so the station works only once CanLoadScenes
                // has been set to 1; otherwise the icon stays hidden.
                if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
                {
                    ActionIcon.SetActive(true);
                    if (Trackingtong.CheckIfCanInteract(Explorer))
                    {
                        Saving = true;
                        sounder = false;
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        Animalia.Play("Save Station Save");
                        // The data is saved when the animation starts, not when it completes.
                        GamePlayerPrefList.Database.GameSaveFunction();
                        // Plain assignment replaces any earlier handler, so repeated saves do not
                        // stack callbacks.
                        Animalia.AnimationCompleted = AnimationCompletedAnimalia;
                    }
                }
                else { ActionIcon.SetActive(false); }
            }
        }
    }
}
