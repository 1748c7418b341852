/*
 * Moves a gate between a closed height and an open height a set distance above it, and saves the
 * result in PlayerPrefs so the gate reloads in the same state. Start records the scene position as
 * the closed spot and snaps the gate open unless the saved flag is 1; a missing key reads as 0, so
 * the gate opens. MakeRiseM or MakeFallM, or the matching inspector flags, start a move. Update
 * then moves the gate each frame at the speed in Values[1] until it passes its end height, where
 * it stores the flag, plays the stopping sound and settles into Open or Closed. Dust effects are
 * spawned from object pools at the gate's two lower corners.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryGateManagerScr : MonoBehaviour
{
    public List<FloatsBuilder> Values=new List<FloatsBuilder>();//0 Distance, 1 Go speed

    public string GatePref;
    Vector3 StartPos;
    public Component LeftDusterFab, RightDusterFab;
    public Vector3 LeftDusterOffset, RightDusterOffset;

    public bool MakeRise;
    public bool MakeFall;
    PlayerTrackingFunctions Trakingtong=new PlayerTrackingFunctions();
    public AudioClip MovingSound, StoppingSound;

    public enum Staters
    {
        Closed, Rising, Open, Falling
    }
    public Staters CurrState = Staters.Closed;
    void Start()
    {
        StartPos = transform.position;
        ObjectPool.CreatePool(LeftDusterFab);
        ObjectPool.CreatePool(RightDusterFab);
        // Offsets are read from the collider bounds before OpenedBootM can move the gate, so both
        // dusters sit just outside the lower corners of the closed position: 0.1 beyond each side,
        // 0.12 above the bottom and slightly in front on z.
        LeftDusterOffset = new Vector3(GetComponent<Collider>().bounds.min.x - 0.1f, GetComponent<Collider>().bounds.min.y + 0.12f, -0.01f);
        RightDusterOffset = new Vector3(GetComponent<Collider>().bounds.max.x + 0.1f, GetComponent<Collider>().bounds.min.y + 0.12f, -0.01f);
        if (PlayerPrefs.GetInt(GatePref) != 1)
        {
            OpenedBootM();
        }
        else
        {
            ClosedBootM();
        }
    }

    // Update is called once per frame
    void Update()
    {
        TestingM();
        switch (CurrState)
        {
            case Staters.Rising: RisingM(); break;
            case Staters.Falling: FallingM(); break;
        }
    }
    /// <summary>
    /// Lets MakeFall or MakeRise be ticked in the inspector as a one-shot trigger, and each flag is
    /// cleared after use. If both are set in one frame, Rise wins because it runs last.
    /// </summary>
    void TestingM()
    {
        if (MakeFall)
        {
            MakeFallM();
            MakeFall = false;
        }
        if (MakeRise)
        {
            MakeRiseM();
            MakeRise = false;
        }
    }
    void FallingM()
    {
        // Closing ends once the gate is at or below its start height. The position is not set back
        // to StartPos, so the gate can rest up to one frame's movement below it.
        if (transform.position.y <= StartPos.y)
        {
            PlayerPrefs.SetInt(GatePref, 1);
            SpawnDustersM();
            ClosedBoot2M();
        }
        else
        {
            transform.Translate(transform.up * -Values[1].ParamValue * Time.deltaTime, Space.World);
            if (!GetComponent<AudioSource>().isPlaying)
            {
                Trakingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), MovingSound);
            }
        }
    }
    public void MakeFallM()
    {
        CurrState = Staters.Falling;
    }
    void RisingM()
    {
        // Opening ends by placing the gate exactly at StartPos plus Values[0] in OpenedBoot2M,
        // which removes the last frame's overshoot.
        if (transform.position.y >= StartPos.y + Values[0].ParamValue)
        {
            PlayerPrefs.SetInt(GatePref, 0);
            OpenedBoot2M();
        }
        else
        {
            transform.Translate(transform.up * Values[1].ParamValue * Time.deltaTime, Space.World);
            if (!GetComponent<AudioSource>().isPlaying)
            {
                Trakingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), MovingSound);
            }
        }
    }
    public void MakeRiseM()
    {
        SpawnDustersM();
        CurrState = Staters.Rising;
    }
    void ClosedBootM()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            Trakingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
        CurrState = Staters.Closed;
    }
    void ClosedBoot2M()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            Trakingtong.AuSourceStopper(GetComponent<AudioSource>());
        }  
        Trakingtong.Testtem(GetComponent<AudioSource>(), StoppingSound);
        CurrState = Staters.Closed;
    }
    void OpenedBootM()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            Trakingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
        transform.position = StartPos + transform.up*Values[0].ParamValue;
        CurrState = Staters.Open;
    }
    void OpenedBoot2M()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            Trakingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
        Trakingtong.Testtem(GetComponent<AudioSource>(), StoppingSound);
        transform.position = StartPos + transform.up * Values[0].ParamValue;
        CurrState = Staters.Open;
    }
    void SpawnDustersM()
    {
        ObjectPool.Spawn(LeftDusterFab, LeftDusterOffset);
        ObjectPool.Spawn(RightDusterFab, RightDusterOffset);
    }
}
