/*
 * Stages the player's arrival through a portal when a saved preference marks the portal as used.
 * Start points the camera at an anchor. Update then runs a chain of states: find and hide the
 * player, wait for the spawner's screen fade to clear, wait a set delay, flash and play the appear
 * animation, then float the player on a curve. At the end, control is handed back and the
 * preference is cleared. From the moment the player is found, every state pins the player to
 * BaseAppearingPos plus the float offset held in Values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalArrivingManagerScr : MonoBehaviour
{
    public enum Staters
    {
        AwaitingPlayer,
        AwaitingFade,
        AwaitingTeleport,
        PlayerAppearing,
        PlayerFloating,
        Done
    }
    // Index enums of Values and Sounds: the timer trio (Current, Start, Max), the two waits and the float curve.
    public enum Valuers { Current, Start, Max, WaitForAppear, FloatTime, CurveVal, FinalPos }
    public enum SoundsL { Appear }
    public PrefsBuilderScript PortalUsedPref;
    public ScenePlayerSpawner SpawnerScr;
    public GameObject CameraAnchorObjt;
    Character_Follow CameraMan;
    public Component FlashFab;
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
    tk2dSprite PlayerSpritter;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Vector3 BaseAppearingPos;
    public string AppearingAnim;
    public string FloatingAnim;
    public AnimationCurve FloatCurve;
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;
    void Start()
    {
        // The arrival runs only when the stored value equals the one that marks portal use;
        // otherwise the manager idles in Done.
        if(PlayerPrefs.GetInt(PortalUsedPref.PrefName) == PortalUsedPref.PrefValue)
        {
            ObjectPool.CreatePool(FlashFab);
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            CameraMan.OtherToFollow = CameraAnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            // Snaps the camera to the anchor's x and y at once, keeping the camera's own z.
            CameraMan.transform.position = new Vector3(CameraAnchorObjt.transform.position.x, CameraAnchorObjt.transform.position.y, CameraMan.transform.position.z);
            CurrState = Staters.AwaitingPlayer;
        }
        else
        {
            CurrState = Staters.Done;
        }
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                AwaitingPlayerTime();
                break;
            case Staters.AwaitingFade:
                AwaitingFade();
                break;
            case Staters.AwaitingTeleport:
                AwaitingTeleport();
                break;
            case Staters.PlayerAppearing:
                PlayerAppearing();
                break;
            case Staters.PlayerFloating:
                PlayerFloating();
                break;
            default:
                break;
        }
    }
    void PlayerFloating()
    {
        // The pin is applied before FinalPos is updated, so each frame's position uses the
        // previous frame's offset.
        KeepPlayerAtPos();
        Values[(int)Valuers.Current].ParamValue = Time.time;
        if (Values[(int)Valuers.Current].ParamValue > Values[(int)Valuers.Max].ParamValue)
        {
            Explorer.right = true;
            Explorer.left = false;
            PlayerSpritter.FlipX = false;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            // Clearing the preference means the next load of the scene skips the arrival, unless
            // PrefValue itself is 0.
            PlayerPrefs.SetInt(PortalUsedPref.PrefName, 0);   
            CurrState = Staters.Done;
        }
        else{
            // The float offset is CurveVal × FloatCurve at the elapsed fraction. For example, with
            // Start 10 and FloatTime 2 (so Max 12), at time 11 the fraction is 0.5; with CurveVal
            // 3 and the curve giving 0.4 there, FinalPos is 1.2 and the player sits 1.2 above
            // BaseAppearingPos.y.
            float LerpVal = Mathf.InverseLerp(Values[(int)Valuers.Start].ParamValue, Values[(int)Valuers.Max].ParamValue, Values[(int)Valuers.Current].ParamValue);
            Values[(int)Valuers.FinalPos].ParamValue = Values[(int)Valuers.CurveVal].ParamValue * FloatCurve.Evaluate(LerpVal);
        }
    }
    void PlayerAppearing()
    {
        KeepPlayerAtPos();
        // Reassigned every frame, but assignment replaces rather than adds a handler, so the
        // callback fires once when the appear animation completes.
        PlayerMinator.AnimationCompleted = AppearingDelgator;
    }
    void AppearingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The callback is unhooked first, so the floating animation's completion does not re-enter
        // this method.
        PlayerMinator.AnimationCompleted = null;
        PlayerMinator.Play(FloatingAnim);
        Values[(int)Valuers.Current].ParamValue = Time.time;
        Values[(int)Valuers.Start].ParamValue = Values[(int)Valuers.Current].ParamValue;
        Values[(int)Valuers.Max].ParamValue = Values[(int)Valuers.Start].ParamValue + Values[(int)Valuers.FloatTime].ParamValue;
        CurrState = Staters.PlayerFloating;
    }
    void AwaitingTeleport()
    {
        KeepPlayerAtPos();
        Values[(int)Valuers.Current].ParamValue = Time.time;
        if (Values[(int)Valuers.Current].ParamValue > Values[(int)Valuers.Max].ParamValue)
        {
            ObjectPool.Spawn(FlashFab);
            Trackingtong.PlayOneShotOnSecondary(Sounds[(int)SoundsL.Appear].Clip);
            // The player appears facing left; the end of the float flips them back to face right.
            PlayerSpritter.FlipX = true;
            PlayerMinator.Play(AppearingAnim);
            PlayerS.GetComponent<Renderer>().enabled = true;
            CurrState = Staters.PlayerAppearing;
        }
    }
    void AwaitingFade()
    {
        KeepPlayerAtPos();
        // Waits for the spawner's overlay alpha to reach zero before starting the WaitForAppear
        // delay.
        if(SpawnerScr.GuiColor.a <= 0)
        {
            Values[(int)Valuers.Current].ParamValue = Time.time;
            Values[(int)Valuers.Start].ParamValue = Values[(int)Valuers.Current].ParamValue;
            Values[(int)Valuers.Max].ParamValue = Values[(int)Valuers.Start].ParamValue + Values[(int)Valuers.WaitForAppear].ParamValue;
            CurrState = Staters.AwaitingTeleport;
        }
    }
    void AwaitingPlayerTime()
    {
        // Searches each frame until the player exists. The state advances on the first frame the
        // player is found, after hiding the player and moving Explorer into the LooseLess state.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            KeepPlayerAtPos();
            PlayerS.GetComponent<Renderer>().enabled = false;
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.LooseLess;
            PlayerSpritter = PlayerS.GetComponent<tk2dSprite>();
            PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            CurrState = Staters.AwaitingFade;
        }
    }
    void KeepPlayerAtPos()
    {
        // Only y gets the float offset; x and z come straight from BaseAppearingPos.
        PlayerS.transform.position = new Vector3(BaseAppearingPos.x, BaseAppearingPos.y + Values[(int)Valuers.FinalPos].ParamValue, BaseAppearingPos.z);
    }
}
