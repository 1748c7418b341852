/*
 * Music pitch zone that reacts to the player through its own trigger callbacks. It advances a
 * state machine and deactivates the StartTrigger and EndTrigger objects as it goes. OnTriggerEnter
 * applies pitch changes at once through the helper's music box calls, while states entered from
 * OnTriggerStay are ramped in Update by lerping the listed Sources toward TargetPitch or back to
 * 1. Because Stay fires on every physics step the player stays inside, a player who lingers moves
 * the state further along. Done has no handler, so the zone then stops reacting.
 */
using UnityEngine;

public class ScenePitchIncreaser : MonoBehaviour {
    public GameObject StartTrigger;
    public GameObject EndTrigger;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AudioSource[] Sources;
    public float TargetPitch;
    public float LerpSpeed;
    /// <summary>
    /// Tolerance within which every source's pitch counts as having reached its target.
    /// </summary>
    public float DetectOffset;
    public enum Staters {AwaitingPlayer,Pitching,Holding,Unpitiching,Done}
    public Staters CurrState;
    void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            switch (CurrState) {
                case Staters.AwaitingPlayer:
                    StartTrigger.SetActive(false);
                    // Sets the music box pitch directly to TargetPitch; Sources are not touched on
                    // this path.
                    Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific,TargetPitch);
                    CurrState = Staters.Holding;
                break;
                case Staters.Pitching:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                break;
                case Staters.Holding:
                    EndTrigger.SetActive(false);
                    // A second entry while holding resets the music box to normal pitch and ends
                    // the zone.
                    Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Normal);
                    CurrState = Staters.Done;
                break;
            }
        }
    }
    /// <summary>
    /// Runs every physics step while the player stays inside, so from Holding it starts ramping
    /// Sources back to 1.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            switch (CurrState)
            {
                case Staters.AwaitingPlayer:
                    StartTrigger.SetActive(false);
                    CurrState = Staters.Pitching;
                    break;
                case Staters.Pitching:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                    break;
                case Staters.Holding:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                    break;
            }
        }
    }
	// Use this for initialization
	void Start () {
        // Both trigger objects are reactivated and the state reset each time Start runs.
        StartTrigger.SetActive(true);
        EndTrigger.SetActive(true);
        CurrState = Staters.AwaitingPlayer;
	}

    void Update() { 
        switch(CurrState){
            case Staters.Pitching:
                if (MakeSourcesPitchM(TargetPitch)){
                    CurrState = Staters.Holding;
                }
                break;
            case Staters.Unpitiching:
                // A pitch of 1 is normal playback speed.
                if (MakeSourcesPitchM(1))
                {
                    CurrState = Staters.Done;
                }
                break;
        }
    }
    bool MakeSourcesPitchM(float TargetPith) {
        bool BooBoolian;
        for (int i = 0; i < Sources.Length; i++)
        { 
            float PetchHolder = Sources[i].pitch;
            // A fixed fraction per frame, so the ramp depends on frame rate: pitch 1, target 2,
            // LerpSpeed 0.25 gives 1.25, then 1.4375. Mathf.Lerp clamps LerpSpeed to 0..1, and at
            // 0 the pitch never moves.
            PetchHolder = Mathf.Lerp(PetchHolder, TargetPith, LerpSpeed);
            Sources[i].pitch = PetchHolder;
        }
        BooBoolian = true;
        for (int i = 0; i < Sources.Length; i++) {
            // Every source must be within ±DetectOffset of the target; with an empty Sources array
            // the method returns true at once.
            if (Sources[i].pitch < TargetPith - DetectOffset || Sources[i].pitch > TargetPith + DetectOffset) {
                BooBoolian = false;
                break;
            }
        }
        return BooBoolian;
    }
}
