/*
 * Slides a wall turret between a top and a bottom height on each activation, holding its child
 * turret in Waiting while it travels. ActivateM aims at the end opposite AtPos. Update then moves
 * the turret each frame and, on arrival, records the new AtPos, returns the turret to StandBy and
 * goes Inactive.
 */
using UnityEngine;

public class TBurWallTurretMover : MonoBehaviour
{
    public enum Staters { Inactive, Active };
    public Staters CurrState;

    public enum Siders { LeftTurret, RightTurret };
    public Siders Side;

    public enum Poosers { Top, Bottom };
    public Poosers AtPos;
    /// <summary>
    /// Set only by ActivateM. AtPos changes only on arrival, so calling ActivateM mid-trip picks
    /// the same target again.
    /// </summary>
    Poosers TargetPos;

    FactoryTurrestScr TurretScr;

    public float Speed;
    public float MinY;
    public float MaxY;

    private void Start()
    {
        TurretScr = GetComponentInChildren<FactoryTurrestScr>();
        TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
        CurrState = Staters.Inactive;
    }

    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                break;

            case Staters.Active:
                if (MovingM())
                {
                    AtPos = TargetPos;
                    TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
                    CurrState = Staters.Inactive;
                }
                break;
        }
    }

    bool MovingM()
    {
        bool Returner = false;

        // Movement is along local x through Translate, with left and right turrets mirrored, while
        // arrival is read from world y. The object's rotation must therefore make that motion
        // change y. Example: a left turret at Top heading for Bottom moves local left until y is
        // at or below MinY.
        switch(TargetPos)
        {
            case Poosers.Top:
                if(transform.position.y < MaxY)
                {
                    switch(Side)
                    {
                        case Siders.LeftTurret:
                            transform.Translate(Vector3.right * Speed * Time.deltaTime);
                            break;

                        case Siders.RightTurret:
                            transform.Translate(Vector3.left * Speed * Time.deltaTime);
                            break;
                    }
                }
                else
                {
                    Returner = true;
                }
                break;

            case Poosers.Bottom:
                if (transform.position.y > MinY)
                {
                    switch (Side)
                    {
                        case Siders.LeftTurret:
                            transform.Translate(Vector3.left * Speed * Time.deltaTime);
                            break;

                        case Siders.RightTurret:
                            transform.Translate(Vector3.right * Speed * Time.deltaTime);
                            break;
                    }
                }
                else
                {
                    Returner = true;
                }
                break;
        }

        return Returner;
    }

    public void ActivateM()
    {
        switch(AtPos)
        {
            case Poosers.Top:
                TargetPos = Poosers.Bottom;
                break;

            case Poosers.Bottom:
                TargetPos = Poosers.Top;
                break;
        }
        TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
        CurrState = Staters.Active;
    }
}
