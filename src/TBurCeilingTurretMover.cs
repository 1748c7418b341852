/*
 * Slides a ceiling turret left or right between MinX and MaxX. ActivateM picks the side opposite
 * AtPos, puts the child FactoryTurrestScr into Waiting and starts moving. Each Update in Active
 * moves the turret toward that side at Speed until the bound is reached, then records the new
 * side, returns the turret to StandBy and goes back to Inactive. Start must run before ActivateM,
 * since it fetches the turret.
 */
using UnityEngine;

public class TBurCeilingTurretMover : MonoBehaviour
{
    private FactoryTurrestScr TurretScr;

    public float Speed, MinX, MaxX;

    public enum Staters
    {
        Inactive, Active
    }
    public enum Poosers
    {
        Right, Left
    }
    public Staters CurrState;
    /// <summary>
    /// AtPos must match the side the turret actually starts on, because ActivateM always heads for
    /// the other side.
    /// </summary>
    public Poosers AtPos;
    private Poosers TargetPos;

    private void Start()
    {
        TurretScr = GetComponentInChildren<FactoryTurrestScr>();
        // The turret begins on StandBy and this mover begins Inactive until ActivateM is called.
        TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
        CurrState = Staters.Inactive;
    }


    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Active:
                if(MovingM())
                {
                    // On arrival the target becomes the current side, so the next ActivateM sends
                    // the turret back.
                    AtPos = TargetPos;
                    TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
                    CurrState = Staters.Inactive;
                }
                break;
        }
    }

    private bool MovingM()
    {
        bool Returner = false;

        switch (TargetPos)
        {
            case Poosers.Right:
                if(transform.position.x < MaxX)
                {
                    // Translate uses the object's local axes while the stop test reads world x,
                    // and the last step may overshoot MaxX by up to one frame's movement.
                    transform.Translate(Vector3.right * Speed * Time.deltaTime);
                }
                else
                {
                    Returner = true;
                }
                break;
            case Poosers.Left:
                if (transform.position.x > MinX)
                {
                    transform.Translate(Vector3.left * Speed * Time.deltaTime);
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

        switch (AtPos)
        {
            case Poosers.Right:
                TargetPos = Poosers.Left;
                break;
            case Poosers.Left:
                TargetPos = Poosers.Right;
                break;
        }
        TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
        CurrState = Staters.Active;
    }

}
