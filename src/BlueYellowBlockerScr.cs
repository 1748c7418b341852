/*
 * A colour gate that slides aside. Start detaches its children, adds a box collider that is deep
 * on z, records its start position and computes a hide position one collider height away in
 * HideDirection. It then picks the first state from GateColor and Different: yellow starts hiding
 * and blue stays out, or the reverse when Different is set. Update lerps toward the hide position
 * in Hidding and toward the start position in UnHidding, and settles in Hidden or Outside once it
 * is within PosOffset. Other code moves the gate through MakeState.
 */
using UnityEngine;

public class BlueYellowBlockerScr : MonoBehaviour
{
    public Colores GateColor;
    public HidingDirs HideDirection;
    public Staters CurrState;

    Vector3 IniPos;
    Vector3 HidePos;

    BoxCollider Coll;

    /// <summary>
    /// Speed is the fraction of the remaining distance covered each frame; PosOffset is the
    /// tolerance for arrival.
    /// </summary>
    float Speed = 0.02f;
    float PosOffset = 0.005f;

    public bool Different;

    public AudioClip StoppingSound;

    public enum Colores
    {
        Yellow, Blue
    }

    public enum HidingDirs
    {
        HidesLeft, HidesRight, HidesUp, HidesDown
    }

    public enum Staters
    {
        Outside, Hidding, Hidden, UnHidding
    }

    void Start()
    {
        // Order matters: PosMakerM reads Coll, which CollerM creates.
        DesheredadorM();

        CollerM();

        PosMakerM();

        if (Different)
        {
            if (GateColor == Colores.Yellow)
            {
                MakeState(Staters.Outside);
            }
            else
            {
                MakeState(Staters.Hidding);
            }

        }
        else
        {
            if (GateColor == Colores.Yellow)
            {
                MakeState(Staters.Hidding);
            }
            else
            {
                MakeState(Staters.Outside);
            }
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
            case Staters.Hidding:

                MakePosM(HidePos, Staters.Hidden);

                break;
            case Staters.UnHidding:

                MakePosM(IniPos, Staters.Outside);

                break;
           
        }
    }

    public void MakeState(Staters MakeState)
    {
        CurrState = MakeState;
    }

    void MakePosM(Vector3 Pos, Staters MakeState)
    {
        // Arrival means within 0.005 on both x and y; the position is not snapped onto the target.
        if (transform.position.x >= Pos.x - PosOffset && transform.position.x <= Pos.x + PosOffset &&
                transform.position.y >= Pos.y - PosOffset && transform.position.y <= Pos.y + PosOffset)
        {

            CurrState = MakeState;
        }
        else
        {
            // Covers 2% of the remaining distance each frame, so the gate slows as it nears the
            // target.
            transform.position = Vector3.Lerp(transform.position, Pos, Speed);
        }
    }

    void PosMakerM()
    {
        IniPos = transform.position;

        switch (HideDirection)
        {
            case HidingDirs.HidesLeft:
                // The collider's y size is the travel distance for every direction; with a size y
                // of 3 at x=10, hiding left ends near x=7.
                HidePos = new Vector3(IniPos.x - Coll.size.y, IniPos.y, IniPos.z);
                break;
            case HidingDirs.HidesRight:
                HidePos = new Vector3(IniPos.x + Coll.size.y, IniPos.y, IniPos.z);
                break;
            case HidingDirs.HidesDown:
                HidePos = new Vector3(IniPos.x, IniPos.y - Coll.size.y, IniPos.z);
                break;
            case HidingDirs.HidesUp:
                HidePos = new Vector3(IniPos.x, IniPos.y + Coll.size.y, IniPos.z);
                break;
        }
    }

    void CollerM()
    {
        Coll = gameObject.AddComponent<BoxCollider>();

        // Keeps the collider's x and y size and sets its z depth to 10.
        Coll.size = new Vector3(Coll.size.x, Coll.size.y, 10f);
    }

    void DesheredadorM()
    {
        Transform Desoreador = transform.parent;

        // GetComponentsInChildren includes this transform, so the gate is moved under "Ends
        // Holder" along with its children and then returned to its saved parent. The children stay
        // under "Ends Holder" and no longer follow the gate's movement. An object with that name
        // must exist.
        Transform[] SlavesDesherder = GetComponentsInChildren<Transform>();

        for(int a = 0; a < SlavesDesherder.Length; a ++)
        {
            SlavesDesherder[a].parent = null;
            SlavesDesherder[a].parent = GameObject.Find("Ends Holder").transform;
        }

        transform.parent = Desoreador;
    } 
}
