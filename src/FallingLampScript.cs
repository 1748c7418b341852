/*
 * Runs a lamp that sways when the player passes through its trigger and falls once it is touched
 * more than RequiredTouches times. Its fallen state is saved in PlayerPrefs under FallenPref.
 * OnTriggerEnter counts the touches and starts a rest coroutine that returns the lamp to Standing.
 * Each frame, ManagerMethod edits a copy of the Z rotation according to the state and writes it
 * back. While falling, that rotation also slides the lamp between its upright and fallen spots and
 * triggers the glass, stopper, flash and sound effects. Start restores either pose from the saved
 * prefs.
 */
using System.Collections;
using UnityEngine;

public class FallingLampScript : MonoBehaviour
{
    public float StandingDiff;
    /// <summary>
    /// Working sway amplitude in degrees: it grows by 1 with each touch during a shake and is reset
    /// to StandingDiff while standing.
    /// </summary>
    float StandingDiff2;
    public float ShakeSpeed;

    public int RequiredTouches;
    public float RestTime;

    /// <summary>
    /// Example with RequiredTouches 3: touches one to three each start or extend a shake, and the
    /// fourth makes the lamp fall.
    /// </summary>
    int ActualTouches;

    Vector3 PivotPoint;
    Vector3 Rotter;

    /// <summary>
    /// Set to true in Start for the saved-fallen case only, so during a fall in the same session it
    /// stays false.
    /// </summary>
    bool Again;

    bool Crashed;

    public string FallenPref,HandyStopperPref;

    public GameObject NormalGlass, FallenObjects, HandyStopper;
    public Texture2D WhiteFilter;
    bool DrawFilter;

    public enum ChandelierStates
    {
        Standing,
        Shaking,
        Falling,
        Fallen
    }

    public ChandelierStates CurrState;
    public enum ShakeStates
    {
        Left = 1,
        Right = 2
    }

    public ShakeStates CurrShake = ShakeStates.Right;

    public AudioClip CrashSound;
    public AudioClip ShakeSound;
    public AudioClip LandingSound;
    bool SoundLand;
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    BoxCollider Boxer;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            switch (CurrState)
            {
                case ChandelierStates.Standing:
                    if (ActualTouches < RequiredTouches)
                    {
                        // The touch count and the state change come before ShakeSoundingM, because
                        // the pitch is derived from the updated count.
                        CurrState = ChandelierStates.Shaking;
                        ActualTouches++;
                        ShakeSoundingM();
                        StartCoroutine(TimeToStandRutine());
                    }
                    else
                    {
                        // Stopping the rest coroutine keeps it from setting the lamp back to
                        // Standing in the middle of the fall.
                        StopAllCoroutines();
                        CurrState = ChandelierStates.Falling;
                    }
                    break;
                case ChandelierStates.Shaking:
                    if (ActualTouches < RequiredTouches)
                    {
                        // Restarting the coroutine makes the sway last RestTime after the latest
                        // touch instead of the first.
                        StopAllCoroutines();
                        StandingDiff2 += 1;
                        ActualTouches++;
                        ShakeSoundingM();
                        StartCoroutine(TimeToStandRutine());
                    }
                    else
                    {
                        StopAllCoroutines();
                        CurrState = ChandelierStates.Falling;
                    }
                    break;
            }
        }
    }

    void ShakeSoundingM()
    {
        // Pitch rises from 1 toward 1.15 as touches add up. Example: RequiredTouches 3 and
        // ActualTouches 2 give 1 + 0.667 * 0.15, about 1.1.
        GetComponent<AudioSource>().pitch = 1 + (Mathf.InverseLerp(0, RequiredTouches, ActualTouches) * 0.15f);
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ShakeSound);
    }


    void Start()
    {
        Boxer = GetComponent<BoxCollider>();


        // Restoring progress
        int FallenOrNot = PlayerPrefs.GetInt(FallenPref);
        // GetInt returns 0 for a key that was never saved, so a fresh game reads both flags as 0.
        int HandyInvisOrNot = PlayerPrefs.GetInt(HandyStopperPref);

        if (FallenOrNot == 1)
        {

            // Fallen pose: the lamp sits at the lower spot, rotated to 86 degrees, the same angle
            // that ends the Falling state.
            transform.position = new Vector3(21.505f, 22.644f, transform.position.z); 
            transform.rotation = Quaternion.Euler(0, 0, 86);

            Crashed = true;
            CurrState = ChandelierStates.Fallen;
            // With the trigger off, a lamp restored as fallen can no longer react to touches.
            Boxer.enabled = false;

            FallenObjects.SetActive(true);

            // The stopper only reappears while its own pref is still 0.
            if(HandyInvisOrNot == 0)
            {
                HandyStopper.SetActive(true);
            }
        }
        else if (FallenOrNot == 0)
        {
            // Upright spot; the Falling case moves the lamp between these coordinates and the
            // fallen ones.
            transform.position = new Vector3(21.708f, 22.792f, transform.position.z);
            transform.rotation = Quaternion.Euler(Vector3.zero);

            Crashed = false;
            CurrState = ChandelierStates.Standing;

            NormalGlass.SetActive(true);
        }
    }

    private void Update()
    {
        ManagerMethod();
    }

    private void OnGUI()
    {
        // The full-screen white texture shows only while falling, between the crash and the end of
        // CrashRutine.
        if(CurrState == ChandelierStates.Falling)
        {
            if(DrawFilter == true)
            {
                GUI.depth = 6;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
            }
        }
    }

    float Lerper;
    void ManagerMethod()
    {
        // eulerAngles come back in 0..360, so a tilt to the negative side reads as just under 360
        // in every check below.
        Rotter = transform.rotation.eulerAngles;

        switch (CurrState)
        {
            case ChandelierStates.Standing:
                if (StandingDiff2 != StandingDiff)
                {
                    StandingDiff2 = StandingDiff;
                }

                // Eases the lamp back toward 0 by ShakeSpeed per frame, moving down from the
                // 0..180 side and up from the 180..360 side.
                if (Rotter.z != 0)
                {
                    if (Rotter.z > 0 && Rotter.z < 180)
                    {
                        Rotter.z = Mathf.Max(0, Rotter.z - ShakeSpeed);
                    }
                    else if (Rotter.z > 180 && Rotter.z < 360)
                    {
                        Rotter.z = Mathf.Min(360, Rotter.z + ShakeSpeed);
                    }
                }
                break;

            case ChandelierStates.Shaking:
                // Reverses the swing once the tilt passes ±StandingDiff2. Example: with
                // StandingDiff2 10, an angle under 350 (past -10) swings right and one over 10
                // swings left.
                if (Rotter.z < (360 - StandingDiff2) && Rotter.z > 180)
                {
                    CurrShake = ShakeStates.Right;
                }
                else if (Rotter.z > (0 + StandingDiff2) && Rotter.z < 180)
                {
                    CurrShake = ShakeStates.Left;
                }

                switch(CurrShake)
                {
                    case ShakeStates.Left:
                        Rotter.z -= ShakeSpeed;
                        break;
                    case ShakeStates.Right:
                        Rotter.z += ShakeSpeed;
                        break;
                }
                break;

            case ChandelierStates.Falling:
                // Falling turns nine times faster than the sway.
                Rotter.z += ShakeSpeed * 9;

                // Only compensating the drop when it already is rotated, preventing positional errors when being still

                float SmallX = 21.708f - 21.505f;
                float SmallY = 22.792f - 22.644f;

                if (Rotter.z > 0 && Rotter.z < 180)
                {
                    // Lerper is 1 at 0 degrees and 0 at 86 degrees. Example: at 43 degrees it is
                    // 0.5, which puts X at 21.505 + 0.1015.
                    Lerper = Mathf.InverseLerp(86, 0, Rotter.z);
                }

                if (Rotter.z < 86 && Rotter.z > 0)
                {
                    transform.position = new Vector3(21.505f + (SmallX * Lerper), 22.644f + (SmallY * Lerper), transform.position.z);
                }
                else if (Rotter.z >= 86 && Rotter.z < 180)
                {
                    Rotter.z = 86;
                    transform.position = new Vector3(21.505f, 22.644f, transform.position.z);
                    // Once the lamp is past 86 degrees it stops in the Fallen state, and later
                    // frames only rewrite the same rotation.
                    CurrState = ChandelierStates.Fallen;
                }

                // Because Crashed is false here, this block runs on every Falling frame past 35
                // degrees. The NormalGlass check limits the crash sound to the first such frame,
                // and SoundLand in CrashRutine limits the landing sound to one play.
                if (Rotter.z > 35 && Rotter.z < 180 && !Crashed)
                {
                    DrawFilter = true;
                    if (NormalGlass.activeInHierarchy)
                    {
                        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CrashSound);
                    }
                    NormalGlass.SetActive(false);
                    FallenObjects.SetActive(true);
                    HandyStopper.SetActive(true);
                    PlayerPrefs.SetInt(FallenPref, 1);
                    StartCoroutine(CrashRutine());
                }
                break;
        }

        // Rotation custodian
        transform.rotation = Quaternion.Euler(Rotter.x, Rotter.y, Rotter.z);
    }

    IEnumerator TimeToStandRutine()
    {
        yield return new WaitForSeconds(RestTime);
        CurrState = ChandelierStates.Standing;
    }

    /// <summary>
    /// Plays the landing sound once, 0.2 seconds after the crash, and then hides the white flash.
    /// </summary>
    IEnumerator CrashRutine()
    {
        yield return new WaitForSeconds(0.2f);
        if(SoundLand == false)
        {
            Trackingtong.PlayOneShotOnSecondary(LandingSound);
            SoundLand = true;
        }
        DrawFilter = false;
    }
}
