/*
 * Expanding ring made of line objects that a slam spawns from a pool. It damages and tosses the
 * player once per spawn. On each enable, the size, rotation, growth speed and alpha are rolled
 * again. During Growing, the lines move outward and stretch until the last line's length passes
 * MaxAllowedSize. During Fading, they shrink and lose alpha until the object is recycled. Colors
 * flicker at random throughout.
 */
using UnityEngine;

public class PuzzleShockwaveScr : MonoBehaviour
{
    public int Damage;
    public float PushForce;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Needs at least four entries, placed on -x, +x, -z and +z in that order.
    /// </summary>
    public GameObject[] Lines;
    public float MinAlpha;
    public float MaxAlpha;
    float AlphaHolder;
    Vector3 SizeHolder;
    float DistHolder;
    float WidthHolder;
    float HeighHolder;
    #region BasicRandomers
    public float MinGrowSpeed;
    public float MaxGrowSpeed;
    float GrowSpeed;
    #endregion
    #region Size
    public float MinWidth;
    public float MaxWidth;
    float TargetWidth;
    public float MinHeight;
    public float MaxHeight;
    float TargetHeigh;
    #endregion
    #region FinalSize
    public Color[] LineColors;
    #endregion
    public float MaxAllowedSize;
    public enum Staters
    {
        Growing,
        Fading,
    }
    public Staters CurrState;
    /// <summary>
    /// Limits each spawn to one hit. OnEnable clears it again when the object comes back from the
    /// pool.
    /// </summary>
    private bool Damaged;
    float BlinkerTimer = 0;
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Damaged == false)
        {
            Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, Vector3.up, PushForce);
            Damaged = true;
        }
    }
    void OnEnable()
    {
        Damaged = false;
        AlphaHolder = Random.Range(MinAlpha, MaxAlpha);
        SizeHolder = Vector3.zero;
        MakeLinesSizes(SizeHolder);
        DistHolder = 0;
        WidthHolder = 0;
        HeighHolder = 0;
        // A random turn of 0 to 90 degrees about y varies where the ring's arms point.
        this.transform.localRotation = Quaternion.Euler(0, Random.Range(0f, 90f), 0);
        TargetWidth = Random.Range(MinWidth, MaxWidth);
        TargetHeigh = Random.Range(MinHeight, MaxHeight);
        GrowSpeed = Random.Range(MinGrowSpeed, MaxGrowSpeed);
        CurrState = Staters.Growing;
    }

    void Update()
    {
        ColorChangingM();
        switch(CurrState)
        {
            case Staters.Growing:
                AdderM();
                FarAwayM();
                SizerM();
                SizeCheckerM();
                break;
           case Staters.Fading:
                Reducer();
                FarAwayM();
                SizerM();
                break;
        }
    }

    private void SizeCheckerM()
    {
        // Each line's z scale is twice its distance from the centre, so fading starts once 2 ×
        // DistHolder exceeds MaxAllowedSize.
        if (Lines[3].transform.localScale.z > MaxAllowedSize)
        {
            CurrState = Staters.Fading;
        }
    }

    private void SizerM()
    {
        SizeHolder = new Vector3(WidthHolder, HeighHolder, DistHolder * 2);
        MakeLinesSizes(SizeHolder);
    }

    private void FarAwayM()
    {
        Lines[0].transform.localPosition = PushInDirectionM(new Vector3(-1, 0, 0));
        Lines[1].transform.localPosition = PushInDirectionM(new Vector3(1, 0, 0));
        Lines[2].transform.localPosition = PushInDirectionM(new Vector3(0, 0, -1));
        Lines[3].transform.localPosition = PushInDirectionM(new Vector3(0, 0, 1));
    }

    private Vector3 PushInDirectionM(Vector3 PushDir)
    {
        Vector3 ToSend = new Vector3(0, 0, 0);
        ToSend += PushDir * DistHolder;
        return ToSend;
    }

    private void AdderM()
    {
        // Growth is per frame and not scaled by time. Width and height can overshoot their targets
        // by up to one step.
        DistHolder += GrowSpeed;
        if (HeighHolder < TargetHeigh)
        {
            HeighHolder += GrowSpeed;
        }
        if (WidthHolder < TargetWidth)
        {
            WidthHolder += GrowSpeed;
        }
    }
    private void Reducer()
    {
        DistHolder -= GrowSpeed;
        if (HeighHolder > 0)
        {
            HeighHolder -= GrowSpeed;
        }
        if (WidthHolder > 0)
        {
            WidthHolder -= GrowSpeed;
        }
        // Alpha falls by a tenth of the growth step each frame. With alpha 0.8 and GrowSpeed 0.02,
        // the wave is recycled after about 400 frames.
        AlphaHolder -= GrowSpeed * 0.1f;
        if (AlphaHolder <= 0)
        {
            ObjectPool.Recycle(this.transform);
        }
    }

    private void MakeLinesSizes(Vector3 MakeSize)
    {

        for (int lpc = 0; lpc < Lines.Length; lpc++)
        {
            Lines[lpc].transform.localScale = MakeSize;
        }
    }

    private void ColorChangingM()
    {
        float Timer = Time.time;
        if (Timer > BlinkerTimer)
        {
            int Index = Trackingtong.RandomizerMethod(LineColors.Length, 0, LineColors.Length * 1000, 0);
            Color AssignedColor = LineColors[Index];
            AssignedColor.a = AlphaHolder;
            // Only the last line's color is checked. If the roll matches it, the timer is not
            // moved on, so a new color is tried on the next frame.
            if (Lines[Lines.Length - 1].GetComponent<Renderer>().material.color != AssignedColor)
            {
                for (int lpc = 0; lpc < Lines.Length; lpc++)
                {
                    Lines[lpc].GetComponent<Renderer>().material.color = AssignedColor;
                }
                // Once the color has changed, the next change waits at least 0.05 seconds.
                BlinkerTimer = Timer + 0.05f;
            }

        }

    }
}
