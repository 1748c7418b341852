/*
 * Drives a laser turret through a timed cycle: it tracks the player, charges, fires, and then
 * either runs a second round or goes to standby. Update first waits until the player is found,
 * then acts on CurrTurretState; StandBy does nothing until ActivateM is called from outside. Each
 * timed state keeps its deadline in MaxTime, and the method that leaves a state sets the next
 * deadline, so the timers chain: StartTime for tracking, ChargeTime for charging and ShotTime
 * after the shot. FiredOnce decides between one and two shots per activation, and the target
 * marker follows the player from activation until standby.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime;

public class MajorLazerScr : MonoBehaviour
{
    public enum TurretStates
    {
        StandBy,
        Tracking,
        Charging,
        Firing
    }

    /// <summary>
    /// Read by index: 0 plays while tracking, 1 near the end of charging and 2 after the shot, so
    /// at least three entries are needed.
    /// </summary>
    public List<StringsBuilder> TargetAnims = new List<StringsBuilder>();
    /// <summary>
    /// Entries 0, 2 and 3 are read: 0 for activation and the cue before a second round, 2 as the
    /// looped charge sound, 3 for the shot.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    public Component LaserFab;
    public Transform SpawnPointTrans;
    public Transform Anchor;
    public GameObject TargetObjt;
    tk2dSpriteAnimator TargetMinator;

    public float StartTime;
    public float ChargeTime;
    public float ShotTime;
    public float AlmostTime;

    public float MinAngle;
    public float MaxAngle;
    public float MidAngle;

    public float LerpTrackSpeed;

    public ParticleSystem Particler;

    public Vector2 MinVect;
    public Vector2 MaxVect;
    /// <summary>
    /// Local position captured in Start; the turret slides from here toward MinVect or MaxVect as
    /// it turns.
    /// </summary>
    Vector2 IniVect;

    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Explore_Movement Explorer;

    public TurretStates CurrTurretState;
    /// <summary>
    /// Deadline in Time.time seconds for whichever timed state is current.
    /// </summary>
    float MaxTime;
    /// <summary>
    /// Left false by ActivateM, the cycle fires twice before standby; set to true, it fires once.
    /// </summary>
    public bool FiredOnce;

    // Use this for initialization
    void Start ()
    {
        IniVect = new Vector2(transform.localPosition.x, transform.localPosition.y);
        // Example: MinAngle -40 and MaxAngle 80 give MidAngle 20, the angle at which the turret
        // sits at IniVect.
        MidAngle = Mathf.Lerp(MinAngle, MaxAngle, 0.5f);
        Particler.Stop();
        TargetMinator = TargetObjt.GetComponent<tk2dSpriteAnimator>();
        TargetObjt.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
		// Nothing else runs until the player has been found.
		if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if(Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            switch(CurrTurretState)
            {
                case TurretStates.Tracking:
                    {
                        TrackingM();
                        TrackingM2();
                        break;
                    }
                case TurretStates.Charging:
                    {
                        TrackingM();
                        ChargingM();
                        break;
                    }
                case TurretStates.Firing:
                    {
                        AfterFireM();
                        break;
                    }
            }
        }
	}

    /// <summary>
    /// Works out the turret's local z angle from the direction to the player, clamps it, slides the
    /// turret along its arc, then rotates it and moves the marker onto the player.
    /// </summary>
    void TrackingM()
    {
        Vector3 tempVect = PlayerS.transform.position - transform.position;
        tempVect.Normalize();

        float tempZ = Mathf.Atan2(tempVect.y, tempVect.x) * Mathf.Rad2Deg;
        // Adding 90 makes a player straight below read as 0 and one to the right read as 90; a
        // player to the left reads 270 and is wrapped to -90 below.
        tempZ += 90;
        if(tempZ >= 180)
        {
            tempZ -= 360;
            tempZ -= transform.parent.transform.rotation.eulerAngles.z;
        }
        else
        {
            tempZ -= transform.parent.transform.rotation.eulerAngles.z;
        }
        // The parent's z runs 0 to 360, so the difference can fall below -180; it is wrapped back
        // into the -180 to 180 range the limits use.
        if(tempZ < -180)
        {
            tempZ += 360;
        }
        // Clamp needs its lower bound first, so the limits are swapped when MaxAngle is set below
        // MinAngle.
        if(MaxAngle > MinAngle)
        {
            tempZ = Mathf.Clamp(tempZ, MinAngle, MaxAngle);
        }
        else
        {
            tempZ = Mathf.Clamp(tempZ, MaxAngle, MinAngle);
        }


        // Example: MidAngle 0, MaxAngle 60 and an angle of 30 give InverseLerp 0.5, so the turret
        // sits halfway from IniVect to MaxVect; the lower half works the same way toward MinVect.
        if(tempZ >= MidAngle && tempZ <= MaxAngle)
        {
            Vector2 tempLerpVect = Vector2.Lerp(IniVect, MaxVect, Mathf.InverseLerp(MidAngle, MaxAngle, tempZ));
            transform.localPosition = new Vector3(tempLerpVect.x, tempLerpVect.y, transform.localPosition.z);
        }
        else if(tempZ < MidAngle && tempZ >= MinAngle)
        {
            Vector2 tempLerpVect = Vector2.Lerp(IniVect, MinVect, Mathf.InverseLerp(MidAngle, MinAngle, tempZ));
            transform.localPosition = new Vector3(tempLerpVect.x, tempLerpVect.y, transform.localPosition.z);
        }

        transform.localRotation = Quaternion.Euler(0, 0, tempZ);

        // A tiny negative z offset keeps the marker from sharing the player's depth.
        TargetObjt.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z -0.00005F);
    }

    /// <summary>
    /// After ShotTime has passed, a turret with FiredOnce still false starts a second tracking
    /// round with a fresh StartTime deadline; otherwise it hides the marker and stands by.
    /// </summary>
    void AfterFireM()
    {
        if(Time.time > MaxTime)
        {
            if(!FiredOnce)
            {
                FiredOnce = true;
                MaxTime = Time.time + StartTime;
                TargetMinator.Play(TargetAnims[0].Text);
                CurrTurretState = TurretStates.Tracking;
            }
            else
            {
                TargetObjt.SetActive(false);
                CurrTurretState = TurretStates.StandBy;
            }
        }
    }

    /// <summary>
    /// When ChargeTime ends it fires and moves to Firing. During the last AlmostTime seconds it
    /// plays warning clip 1, and the IsPlaying check starts that clip once instead of restarting it
    /// every frame.
    /// </summary>
    void ChargingM()
    {
        float TempFl = Time.time;
        if(TempFl > MaxTime)
        {
            Particler.Stop();
            ShootM();
            MaxTime = Time.time + ShotTime;
            TargetMinator.Play(TargetAnims[2].Text);
            CurrTurretState = TurretStates.Firing;
        }
        else
        {
            if(TempFl > (MaxTime - AlmostTime) && TargetMinator.IsPlaying(TargetAnims[1].Text) == false)
            {
                TargetMinator.Play(TargetAnims[1].Text);
            }
        }
    }

    /// <summary>
    /// Once StartTime has run out, starts the charge particles and the looped charge sound and sets
    /// the ChargeTime deadline.
    /// </summary>
    void TrackingM2()
    {
        if(Time.time > MaxTime)
        {
            Particler.Play();
            MaxTime = Time.time + ChargeTime;
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
            CurrTurretState = TurretStates.Charging;
        }
    }

    /// <summary>
    /// Called by the floor switch. It clears FiredOnce, so unless the caller sets it again, the
    /// cycle fires twice.
    /// </summary>
    public void ActivateM()
    {
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        FiredOnce = false;
        MaxTime = Time.time + StartTime;
        TargetObjt.SetActive(true);
        TargetMinator.Play(TargetAnims[0].Text);
        CurrTurretState = TurretStates.Tracking;
    }
    public void DeactivateM()
    {
        Particler.Stop();
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        TargetObjt.SetActive(false);
        CurrTurretState = TurretStates.StandBy;
    }

    /// <summary>
    /// Writes the current world z rotation, and a unit direction from the turret pivot to
    /// SpawnPointTrans, onto the laser component of LaserFab before spawning it at the spawn point
    /// with a fixed z. Example: a spawn point two units straight below the pivot gives MoveVect (0,
    /// -1, 0).
    /// </summary>
    void ShootM()
    {
        TBurBigLazerScr TempScrpt = LaserFab.GetComponent<TBurBigLazerScr>();
        TempScrpt.RottVal = transform.rotation.eulerAngles.z;
        Vector3 tempVect = (SpawnPointTrans.position - transform.position).normalized;
        TempScrpt.MoveVect = Vector3.zero;
        TempScrpt.MoveVect = new Vector3(tempVect.x, tempVect.y, 0);
        // The looped charge sound is stopped before the shot sound plays.
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
        ObjectPool.Spawn(LaserFab, new Vector3(SpawnPointTrans.position.x, SpawnPointTrans.position.y, -0.0928F));
        
        // Sound 0 plays again after the first of two shots, as the cue for the next round.
        if (FiredOnce == false)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        }
    }
}
