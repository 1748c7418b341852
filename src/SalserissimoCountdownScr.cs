/*
 * Counts down TimerTime seconds from each time the component is enabled and, when time runs out,
 * calls the manager's PlayerSpewingM once and disables itself. The deadline EndTime is pushed back
 * while the player is interacting, teleporting or in the Other state. OnGUI draws the remaining
 * time as m:ss, in a colour that shifts from StartColor to EndColor.
 */
using UnityEngine;

public class SalserissimoCountdownScr : MonoBehaviour
{
    SalserissimoManagerScr Manager;
    float StartTime;
    float EndTime;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public float TimerTime;
    public float MaxColorTimeDiff;

    public Rect DrawRect;
    public int GuiLayer;

    public GUIStyle Styler;
    public Color StartColor;
    public Color EndColor;

    Matrix4x4 Matrixt;

    private void OnEnable()
    {
        if (Manager == null) Manager = GetComponent<SalserissimoManagerScr>();

        StartTime = Time.time;
        EndTime = StartTime + TimerTime;
    }

    public void HalfTheTimeM()
    {
        // Removes half of the rounded remaining time: with 45.3 s left, 45 is halved to 22.5, so
        // EndTime moves 22.5 s earlier and leaves 22.8 s.
        EndTime -= Mathf.Round(EndTime - Time.time) * 0.5f;
    }
    // Update is called once per frame
    void Update()
    {
        if (Manager.Explorer.Over_State == Explore_Movement.Player_States.Interacting 
            || Manager.Explorer.Over_State == Explore_Movement.Player_States.Other
            || Manager.Explorer.Over_State == Explore_Movement.Player_States.Teleporting)
        {
            // Adding each frame's delta keeps the remaining time constant, which freezes the clock
            // in these states.
            EndTime += Time.deltaTime;
        }


        if (Time.time >= EndTime)
        {
            Manager.PlayerSpewingM();
            // Disabling stops further checks; enabling the component again restarts the timer
            // through OnEnable.
            this.enabled = false;
        } else
        {
            // InverseLerp clamps to the range 0 to 1, so the colour reaches EndColor
            // MaxColorTimeDiff seconds before the end and stays there.
            Styler.normal.textColor = Color.Lerp(StartColor, EndColor, Mathf.InverseLerp(StartTime, EndTime-MaxColorTimeDiff, Time.time));
        }



        
    }


    private void OnGUI()
    {
        GUI.depth = GuiLayer;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);

        GUI.matrix = Matrixt;




        // Remaining seconds are rounded: 75 shows "1:15", 67 shows "1:07" and 8 shows "0:08".
        if (Mathf.RoundToInt(EndTime - Time.time) >= 60)
        {
            if (Mathf.RoundToInt(EndTime - 60 - Time.time) > 9)
            {
                GUI.Label(DrawRect, "1:"+ Mathf.RoundToInt(EndTime - 60 - Time.time).ToString(), Styler);
            } else
            {
                GUI.Label(DrawRect, "1:0" + Mathf.RoundToInt(EndTime - 60 - Time.time).ToString(), Styler);
            }
        }
        else
        {
            if (Mathf.RoundToInt(EndTime - Time.time) > 9)
            {
                GUI.Label(DrawRect, "0:" + Mathf.RoundToInt(EndTime - Time.time).ToString(), Styler); 
            }
            else
            {
                GUI.Label(DrawRect, "0:0" + Mathf.RoundToInt(EndTime - Time.time).ToString(), Styler);
            }
        }

    }
}
