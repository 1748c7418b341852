/*
 * Shows a trophy-unlock banner. The box slides in from PreAppearRect to HoldRect, stays for
 * HoldTime seconds, then slides toward LeavingRect. Update runs a state machine (Booting,
 * SlidingIn, Holding, SlidingOut) that moves BgBoxRect. OnGUI draws the box, icon and name each
 * frame at positions derived from BgBoxRect. The trophy is picked once in Booting, from the id
 * held by the component on the object tagged "Item Database".
 */
using UnityEngine;

public class GameJoltTrophyUnlockFabScr : MonoBehaviour
{
    /// <summary>
    /// SmoothDamp velocity carried between frames. It is zeroed on boot and at each arrival, so
    /// every slide starts from rest.
    /// </summary>
    Vector2 RefSpeedHolder;
    public float TransistSpeed;
    float HoldTimeHolder;
    public float HoldTime;
    public Texture2D BgBox;
    public Rect BgBoxRect;
    public Vector2 PreAppearRect, HoldRect, LeavingRect;
    private string FixedName;
    private Texture2D FixedIcon;
    public Rect TrophyNameRect, TrophyIconRect;
    public string[] TrophyNames;
    public Texture2D[] TrophyIcons;
    Matrix4x4 Matrixt;
    public GUIStyle LettersStyle;
    public AudioClip UnlockSound, LeaveSound;
    
    public enum Staters { Booting, SlidingIn, Holding, SlidingOut}
    public Staters CurrState;
    void OnEnable()
    {
        trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Booting;
    }

    void OnGUI()
    {
        GUI.matrix = Matrixt;

        GUI.DrawTexture(trackingtong.CenteredRectTurnerM( BgBoxRect), BgBox);
        GUI.DrawTexture(trackingtong.CenteredRectTurnerM(trackingtong.RectsAdderM( BgBoxRect, TrophyIconRect)),FixedIcon);
        GUI.Label(trackingtong.CenteredRectTurnerM(trackingtong.RectsAdderM(BgBoxRect, TrophyNameRect)), FixedName, LettersStyle);

        
    }
	// Update is called once per frame
	void Update () {
        UberM();
	}
    void UberM()
    {
        trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
            case Staters.SlidingIn:
                if(RectTranslatingM(HoldRect))
                {
                    // Deadline in game time: entering Holding at Time.time 10 with HoldTime 2
                    // leaves on the first frame after 12.
                    HoldTimeHolder = Time.time + HoldTime;
                    CurrState = Staters.Holding;
                }
                break;
            case Staters.Holding:
                if (Time.time > HoldTimeHolder)
                {
                    trackingtong.PlayOneShotOnSecondary(LeaveSound);
                    
                    CurrState = Staters.SlidingOut;
                }
                break;
            case Staters.SlidingOut:
                // No state follows this one; the box keeps easing toward LeavingRect and stays
                // there while enabled.
                RectTranslatingM(LeavingRect);
                break;
        }
    }
    void BootingM()
    {
        RefSpeedHolder = Vector2.zero;
        MakeBoxRectM(PreAppearRect);
        NumberersSpawnerScr ER = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        // TrophyIdHolder must be a valid index into both TrophyNames and TrophyIcons, which are
        // read as parallel arrays.
        FixedName = TrophyNames[ER.TrophyIdHolder];
        FixedIcon = TrophyIcons[ER.TrophyIdHolder];
        trackingtong.PlayOneShotOnSecondary(UnlockSound);
        CurrState = Staters.SlidingIn;
    }

    bool RectTranslatingM(Vector2 EndVect)
    {
        bool Done = false;
        Vector2 ResultVect = new Vector2(BgBoxRect.x, BgBoxRect.y);



        ResultVect = Vector2.SmoothDamp(ResultVect, EndVect,
          ref RefSpeedHolder, TransistSpeed);

        MakeBoxRectM(ResultVect);

        // Arrival means within 1 unit on both axes: target (100,50) counts as reached at
        // (99.4,50.8) but not at (98.9,50).
        if (ResultVect.x >= EndVect.x - 1 && ResultVect.x <= EndVect.x + 1
            && ResultVect.y >= EndVect.y - 1 && ResultVect.y <= EndVect.y + 1)
        {
            RefSpeedHolder = Vector2.zero;
            
            
            Done = true;
        }


        


        return Done;
    }

    void MakeBoxRectM(Vector2 ToMake)
    {
        // Only the position changes; width and height keep their inspector values.
        BgBoxRect = new Rect(ToMake.x, ToMake.y, BgBoxRect.width, BgBoxRect.height);
    }

    PlayerTrackingFunctions trackingtong = new PlayerTrackingFunctions();
}
