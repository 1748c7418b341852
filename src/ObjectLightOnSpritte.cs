/*
 * Moves a light tracker to offsets that depend on the frame currently shown on the sprite, and can
 * push the tracker in front of or behind the sprite along z. The light is switched on the first
 * time a frame matches. It is faded out when a boss on the same object reaches zero health. Each
 * frame Update places the tracker first and then checks for death. Once death is seen, the
 * component disables itself, so the lamps and particles are stopped only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectLightOnSpritte : MonoBehaviour
{
    /// <summary>
    /// Matched by index with OffsetsY: the entry at i gives the x offset for the frame named
    /// ParamName, so OffsetsY must be at least as long and in the same order.
    /// </summary>
    public List<FloatsBuilder> OffsetsX = new();
    public List<FloatsBuilder> OffsetsY = new();
    public GameObject Tracker;
    public ParticleSystem TrackerFire;
    public GameObject FrontLight;
    LightStarterScript FrontStarter;
    public GameObject BackLight;
    LightStarterScript BackStarter;
    tk2dSprite Spritter;
    LightBackPositionerScript BackerLighter;
    public float OffsetZ;
    public Modes TrackingMode;
    BossHealthPointsScript BossLife;
    /// <summary>
    /// True only when the tracker carries a LightBackPositionerScript; it makes the lamps light
    /// once, on the first matching frame. Without that component the lamps are never lit here.
    /// </summary>
    bool First;

    public enum Modes
    {
        NormalTracking,
        FrontOnNormal,
        BackOnNormal
    }

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        TrackerFire = Tracker.GetComponent<ParticleSystem>();
        FrontStarter = FrontLight.GetComponent<LightStarterScript>();
        BackStarter = BackLight.GetComponent<LightStarterScript>();
        // Tracker, FrontLight and BackLight must be assigned, because their components are fetched
        // without null checks.
        if (Tracker.GetComponent<LightBackPositionerScript>())
        {
            First = true;
            BackerLighter = Tracker.GetComponent<LightBackPositionerScript>();
        }
        // BossLife stays null on objects that have no boss health, so KillerMethod never fires for
        // them.
        if (GetComponent<BossHealthPointsScript>())
        {
            BossLife = GetComponent<BossHealthPointsScript>();
        }
            
    }

    void Update()
    {
        TrackingModeMethod();
        KillerMethod();
    }

    void KillerMethod()
    {
        // Health at or below zero counts as dead, so overkill to a negative value still stops the
        // lights.
        if (BossLife != null && BossLife.CurrentHp <= 0)
        {
            FrontStarter.SlowLampKiller();
            BackStarter.SlowLampKiller();
            TrackerFire.Stop();
            this.enabled = false;
        }
    }

    void TrackingModeMethod()
    {
        for (int i = 0; i < OffsetsX.Count; i++)
        {
            // Only the first entry whose name equals the current frame name is used, because of
            // the break at the end. Frames with no entry leave the tracker where it was.
            if (Spritter.CurrentSprite.name == OffsetsX[i].ParamName)
            {
                // Sets local x and y from the tables. The z keeps the tracker's current local z
                // for now; the Front and Back modes then overwrite z in world space.
                Tracker.transform.localPosition = new Vector3(OffsetsX[i].ParamValue, OffsetsY[i].ParamValue, Tracker.transform.localPosition.z);

                switch (TrackingMode)
                {
                    case Modes.FrontOnNormal:
                        {
                            // Flipping mirrors the z side. For example, with the object at z 2 and
                            // OffsetZ 0.5, an unflipped sprite puts the tracker at z 1.5 and a
                            // flipped one at 2.5. BackOnNormal gives the reverse.
                            if (Spritter.FlipX == false)
                                Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                            else
                                Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                            break;
                        }
                    case Modes.BackOnNormal:
                        {
                            if (Spritter.FlipX == false)
                                Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                            else
                                Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                            break;
                        }
                    case Modes.NormalTracking:
                        {
                           
                        }break;
                }
                // Runs after the tracker has been placed, so the lamps start at the correct spot
                // and not at the tracker's earlier position.
                if (First == true)
                {
                    BackerLighter.enabled = true;
                    FrontStarter.LampLitter();
                    BackStarter.LampLitter();
                    First = false;
                }
                break;
            }
        }
    }
}
