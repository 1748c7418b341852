/*
 * Aims the boss's rocket arm each time the anchor is enabled. It turns toward the player, takes
 * its direction from the boss sprite's FlipX, and then enables the arm in Growing with that
 * direction. Every frame it mirrors its local x to the boss's facing side. Its own state trails
 * the arm's: it stays Growing until the arm reports Receding, then Receding until the arm reports
 * Done. MakeRecedeM lets outside code cut a shot short.
 */
using UnityEngine;

public class StitchesRocketAnchorScr : MonoBehaviour
{
    private MrStitchesSackFigthScr Manager;
    private tk2dSprite MrSpritter;

    public Vector3 Pooser;
    public StitchesRocketArmScr ArmScr;

    public enum Directions
    {
        ToRight,
        ToLeft
    }
    public Directions Direction;

    public enum Staters
    {
        Growing,
        Receding,
        Done
    }
    public Staters CurrState;

    /// <summary>
    /// Looked up by the "Player" tag on the first enable and cached after that.
    /// </summary>
    private GameObject PlayerS;

    void OnEnable()
    {
        if (PlayerS==null)
        {
            PlayerS = GameObject.FindWithTag("Player");
        }

        // Direction from anchor to player in the xy plane, normalized before the angle is taken.
        Vector2 MagnVect = new Vector2(PlayerS.transform.position.x - transform.position.x, PlayerS.transform.position.y - transform.position.y).normalized;
        // The slope's angle in degrees, measured from the x axis the arm grows along on either side.
        float Angle = Mathf.Atan(MagnVect.y / MagnVect.x) * Mathf.Rad2Deg;

        // The null sprite doubles as a first-enable check; the boss sprite is found by the object
        // name "Mr Stitches".
        if (MrSpritter==null)
        {
            Manager = GetComponentInParent<MrStitchesSackFigthScr>();
            MrSpritter = GameObject.Find("Mr Stitches").GetComponent<tk2dSprite>();
        }
        // When facing right, the angle's sign is forced negative if the player is at or below the
        // anchor and positive if above; when facing left, the raw angle is used.
        if (!MrSpritter.FlipX)
        {
            Direction = Directions.ToRight;
            if (PlayerS.transform.position.y<= transform.position.y)
            {
                if (Angle>0)
                {
                    Angle= -Angle;
                }
            }
            else
            {
                if (Angle<0)
                {
                    Angle= -Angle;
                }
            }
        }
        else
        {
            Direction = Directions.ToLeft;
        }

        // The rotation is set before the arm is enabled, so the arm starts out already aimed.
        transform.rotation = Quaternion.Euler(0,0,Angle);
        // State and Direction must be assigned before SetActive, because the arm's OnEnable reads
        // Direction to place itself.
        ArmScr.CurrState = StitchesRocketArmScr.Staters.Growing;
        ArmScr.Direction = Direction;
        ArmScr.gameObject.SetActive(true);
        CurrState = Staters.Growing;
    }

    // Update is called once per frame
    void Update ()
    {
        UberM();
	}

    void UberM()
    {
        PosMakerM();

        switch (CurrState)
        {
            case Staters.Growing:
                GrowDetectM();
                break;
            case Staters.Receding:
                RecedeDetectM();
                break;
        }
    }

    /// <summary>
    /// Only changes the arm; the anchor's own state follows on the next frame through GrowDetectM.
    /// </summary>
    public void MakeRecedeM()
    {
        ArmScr.CurrState = StitchesRocketArmScr.Staters.Receding;
    }

    void RecedeDetectM()
    {
        if (ArmScr.CurrState == StitchesRocketArmScr.Staters.Done)
        {
            CurrState = Staters.Done;
        }
    }

    void GrowDetectM()
    {
        if (ArmScr.CurrState== StitchesRocketArmScr.Staters.Receding)
        {
            CurrState = Staters.Receding;
        }
    }

    /// <summary>
    /// Only x and z come from Pooser and the current y is kept; x is negated when the boss is
    /// flipped.
    /// </summary>
    void PosMakerM()
    {
        if (!MrSpritter.FlipX)
        {
            transform.localPosition = new Vector3(Pooser.x, transform.localPosition.y, Pooser.z);
        }
        else
        {
            transform.localPosition = new Vector3(-Pooser.x, transform.localPosition.y, Pooser.z);
        }
    }
}
