/*
 * Runs a pulsing sphere that fires pooled projectile anchors. It grows from zero scale, then in
 * Shooting fires at random intervals while throbbing along an animation curve and spinning, and
 * finally shrinks and deactivates itself. Its local position mirrors with the boss sprite's
 * facing, and its looped idle sound fades in and out with its scale. AttackMode picks which prefab
 * array a shot draws from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StitchesShootingSphereSCr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public tk2dSprite MrSpritter;

    public Vector3 TargetPos;
    public Vector3 TargetSize;
    public float TargetProjectileHeigh;
    public enum AttackModes
    {
        Wallers,
        Movers,
        Rotters,
        MoverRotters,
        Combined,
    }
    public Component[] WallerFabs;
    public Component[] RotterFabs;
    public Component[] MoverFabs;
    public Component[] MoverRotterFabs;
    public Component BallExplodingFab;

    public float MinRottSpeed;
    public float MaxRottSpeed;
    float RottSpeed;
    float RottDir;
    public float WoomWoomTime;
    public float WoomWoomOffset;
    float StartWoomTime;
    float EndWoomTime;
    public AnimationCurve WoomWoomCurve;
    public AudioClip IdleSound;
    public float MaxSounder;
    public enum Staters
    {
        Growing,
        Shooting,
        Shrinking,
    }
    public Staters CurrState;
    public AttackModes AttackMode;


    void OnEnable()
    {
        // MrSpritter acts as a first-run flag: pools are created and the boss sprite is looked up
        // only when it is unassigned, so later re-enables skip this work.
        if (MrSpritter == null)
        {
            for (int i = 0; i < WallerFabs.Length; i++)
            {
                ObjectPool.CreatePool<Component>(WallerFabs[i]);
            }
            for (int i = 0; i < RotterFabs.Length; i++)
            {
                ObjectPool.CreatePool<Component>(RotterFabs[i]);
            }
            for (int i = 0; i < MoverFabs.Length; i++)
            {
                ObjectPool.CreatePool<Component>(MoverFabs[i]);
            }
            for (int i = 0; i < MoverRotterFabs.Length; i++)
            {
                ObjectPool.CreatePool<Component>(MoverRotterFabs[i]);
            }
            ObjectPool.CreatePool<Component>(BallExplodingFab);

            MrSpritter = GameObject.Find("Mr Stitches").GetComponent<tk2dSprite>();
        }

        // Peak volume is a tenth of the stored SFXVolume; PlayerPrefs returns 0 for a missing key,
        // which keeps the sphere silent.
        MaxSounder = 0.1f * PlayerPrefs.GetFloat("SFXVolume");

        // RottDir sets both spin sense and a multiplier from -1.5 to 1.5.
        RottDir = UnityEngine.Random.Range(-1.5f, 1.5f);
        RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);

        transform.localScale = Vector3.zero;

        // Volume starts at zero and GrowingM raises it in step with scale.
        GetComponent<AudioSource>().volume = 0;
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);

        CurrState = Staters.Growing;
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        PosHandlingM();

        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Shooting:
                ShootingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }
    public void SpawnBreakPartsM(Vector3 Pooser)
    {
        ObjectPool.Spawn(BallExplodingFab, Pooser);
    }
    void ShrinkingM()
    {
        Vector3 VIUect = transform.localScale;

        // This class never sets Shrinking; it is reached by assigning the public CurrState. At
        // 0.0005 scale or below, the sphere snaps to zero, stops its sound and deactivates.
        if (VIUect.x <= 0.0005f)
        {
            transform.localScale = Vector3.zero;
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            gameObject.SetActive(false);
        }
        else
        {
            VIUect = Vector3.Lerp(VIUect, Vector3.zero, Values[3].ParamValue * Time.deltaTime);
            // Volume tracks size: MaxSounder at TargetSize.x, zero at scale zero.
            GetComponent<AudioSource>().volume = Mathf.Lerp(MaxSounder, 0f, Mathf.InverseLerp(TargetSize.x, 0f, VIUect.x));
            transform.localScale = VIUect;
        }
    }
    void ShootingM()
    {
        float ActTime = Time.time;
        // Values[0] is the next shot time. After a shot, Values[1] keeps the shot time and the
        // next shot comes a random Values[4] to Values[5] seconds later. If Values[0] is already
        // past when Shooting begins, the first shot fires at once.
        if (ActTime > Values[0].ParamValue)
        {
            ShootM();
            Values[1].ParamValue = ActTime;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        }

        WoomWoomM();

    }
    void WoomWoomM()
    {
        float ActTime = Time.time;

        // Each pulse cycle lasts WoomWoomTime; on the frame a new cycle starts, pulse and spin are
        // skipped.
        if (EndWoomTime < ActTime)
        {
            StartWoomTime = ActTime;
            EndWoomTime = StartWoomTime + WoomWoomTime;
            return;
        }

        Vector3 VIUect = TargetSize;

        // Adds WoomWoomOffset times the curve value at the cycle's progress to each axis; e.g. an
        // offset of 0.2 and a curve value of 0.5 target TargetSize plus 0.1.
        float TargetOffset = WoomWoomOffset * WoomWoomCurve.Evaluate(Mathf.InverseLerp(StartWoomTime, EndWoomTime, ActTime));
        VIUect = new Vector3(VIUect.x + TargetOffset, VIUect.y + TargetOffset, VIUect.z + TargetOffset);


        transform.localScale = Vector3.Lerp(transform.localScale, VIUect, Values[2].ParamValue * Time.deltaTime);

        transform.Rotate(new Vector3(0, 0, RottDir) * RottSpeed * Time.deltaTime);
    }
    void ShootM()
    {
        switch (AttackMode)
        {
            case AttackModes.Wallers:
                SpawnProjectileM(ref WallerFabs);
                break;
            case AttackModes.Rotters:
                SpawnProjectileM(ref RotterFabs);
                break;
            case AttackModes.Movers:
                SpawnProjectileM(ref MoverFabs);
                break;
            case AttackModes.MoverRotters:
                SpawnProjectileM(ref MoverRotterFabs);
                break;
            case AttackModes.Combined:
                // Combined fires nothing.
                break;
        }
    }
    void SpawnProjectileM(ref Component[] FabsArray)
    {

        int Randomd = Trackingtong.RandomizerMethod(FabsArray.Length, 0, FabsArray.Length * 1000, 0);

        StitchesShootingAnchorScr AnchorScr = FabsArray[Randomd].GetComponent<StitchesShootingAnchorScr>();
        // These values are written onto the prefab's anchor script before spawning; the anchor's
        // OnEnable reads CenterHeigh outside the third phase but recomputes Direction from the
        // player.
        AnchorScr.CenterHeigh = TargetProjectileHeigh;
        if (MrSpritter.FlipX == false)
        {
            AnchorScr.Direction = StitchesShootingAnchorScr.Directions.GoingRight;
        }
        else
        {
            AnchorScr.Direction = StitchesShootingAnchorScr.Directions.GoingLeft;
        }

        ObjectPool.Spawn(FabsArray[Randomd], transform.position);
    }
    void GrowingM()
    {
        Vector3 VIUect = transform.localScale;

        // Within 0.0005 of TargetSize.x, the scale snaps to TargetSize and shooting begins.
        if (VIUect.x >= TargetSize.x - 0.0005f)
        {
            transform.localScale = TargetSize;
            CurrState = Staters.Shooting;
        }
        else
        {
            VIUect = Vector3.Lerp(VIUect, TargetSize, Values[2].ParamValue * Time.deltaTime);
            // Volume rises with scale; e.g. at half of TargetSize.x it is half of MaxSounder.
            GetComponent<AudioSource>().volume = Mathf.Lerp(0f, MaxSounder, Mathf.InverseLerp(0f, TargetSize.x, VIUect.x));
            transform.localScale = VIUect;
        }
    }
    void PosHandlingM()
    {
        // Mirrors the local offset on x when the boss sprite is flipped, so TargetPos (0.3, 0.5,
        // 0) becomes (-0.3, 0.5, 0).
        if (MrSpritter.FlipX == false)
        {
            transform.localPosition = TargetPos;
        }
        else
        {
            transform.localPosition = new Vector3(-TargetPos.x, TargetPos.y, TargetPos.z);
        }
    }
}
