/*
 * Keeps a child turret active for a fixed time after each activation and then returns it to
 * StandBy. ActivateM sets the deadline and puts the turret in Waiting. While Active, Update checks
 * that deadline each frame and hands the turret back once it passes.
 */
using UnityEngine;

public class TBurFloorTurretTimer : MonoBehaviour
{
    public enum Staters { Inactive, Active };
    public Staters CurrState;

    FactoryTurrestScr TurretScr;

    public float Timer;
    float MaxTime;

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
                if (TimingM())
                {
                    TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
                    CurrState = Staters.Inactive;
                }
                break;
        }
    }

    bool TimingM()
    {
        bool Returner = false;

        if(Time.time > MaxTime)
        {
            Returner = true;
        }

        return Returner;
    }

    public void ActivateM()
    {
        // Example: a Timer of 3 called at time 10 gives a deadline of 13. Calling again while
        // Active restarts the window from the new time.
        MaxTime = Time.time + Timer;
        TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
        CurrState = Staters.Active;
    }
}
