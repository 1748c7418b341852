/*
 * Runs a burst flash sequence each time the object is enabled: a slow-motion negative phase, then
 * a full-screen tint with pooled waves and lights, then a wait for the light to fade before the
 * object recycles itself. CurrState moves through NegativeTime, Starting, Waving, AwaitingEnd and
 * Ending. Timing and counts live in Values by index. Index 2 holds the current time, 0 the end of
 * Starting, 1 the next wave time, 5 and 6 the wave interval range, 7 the wave limit drawn from 8
 * and 9, 10 the wave counter, 3 the distance behind the player and 11 the light intensity, so
 * Values needs at least 12 entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBurstFlashFabScr : MonoBehaviour
{
    public enum Staters
    {Starting, Waving, AwaitingEnd, Ending, NegativeTime};
    public Staters CurrState;
    public GameObject PlayerS;
    bool Setted;

    public Component WavesFab;
    public Component LightFab;
    public Component BlueLightFab;
    public Component NewKiFab;

    public Light Lighter;

    public Texture2D Filter;
    public Color GuiColor;
    public int GuiDepth;

    public GameObject NegativeFilter;

    public float SlowTimeMeasure;
    public float SlowDownTime;
    float TimeHolder;
    /// <summary>
    /// Captured on the first enable only, and restored when the slow phase ends.
    /// </summary>
    float NormalTimeMeasure;


    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void OnEnable ()
    {
        // The player lookup and pool creation happen once per component lifetime; later enables
        // only restart the sequence.
        if (!Setted)
        {
            PlayerS = GameObject.FindWithTag("Player");
            ObjectPool.CreatePool<Component>(WavesFab);//WavesPool
            ObjectPool.CreatePool<Component>(LightFab);//LightsPool
            ObjectPool.CreatePool<Component>(BlueLightFab);//BlueLightsPool
            ObjectPool.CreatePool<Component>(NewKiFab);
            NormalTimeMeasure = Time.timeScale;
            Setted = true;
        }
        Time.timeScale = SlowTimeMeasure;
        // Time.time advances at the scaled rate, so the wait is counted in slowed time. Example:
        // SlowTimeMeasure 0.25 with SlowDownTime 1 lasts about 4 real seconds.
        TimeHolder = Time.time + SlowDownTime;
        // The negative filter sits 5 units toward -z from the player.
        NegativeFilter.transform.position = new Vector3(PlayerS.transform.position.x, 
            PlayerS.transform.position.y, PlayerS.transform.position.z-5.0f);
        NegativeFilter.SetActive(true);
        CurrState = Staters.NegativeTime;
    }

    private void OnGUI()
    {
        // The tint is only drawn during Starting.
        if(CurrState == Staters.Starting)
        {
            GUI.depth = GuiDepth;
            GUI.color = GuiColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    // Update is called once per frame
    void Update ()
    {

        // Refreshed every frame, before any state compares against it.
        Values[2].ParamValue = Time.time;
        switch (CurrState)
        {
            case Staters.NegativeTime:
                InNegativeM();
                break;
            case Staters.Starting:
                StartingM();
                // Waves already spawn during Starting. The end flag returned there is ignored and
                // is only acted on in Waving.
                WavesSpawnerM();
                break;
            case Staters.Waving:
                if (WavesSpawnerM())
                {
                    CurrState = Staters.AwaitingEnd;
                }
                break;
            case Staters.AwaitingEnd:

                LightCheckerM();
                break;
            case Staters.Ending:
                //Clean up state
                ObjectPool.Recycle<Transform>(this.transform);
                break;        
        }
        

	}

    void InNegativeM()
    {
        if(Time.time > TimeHolder)
        {
            Time.timeScale = NormalTimeMeasure;
            Lighter.intensity = Values[11].ParamValue;
            // Resets the wave counter and draws a new wave limit for this run.
            Values[10].ParamValue = 0;
            Values[7].ParamValue = Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            Values[0].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
            // Moves the effect Values[3] units behind the player's facing before the pooled
            // prefabs spawn.
            transform.position = (PlayerS.transform.position) + ((-PlayerS.transform.forward) * Values[3].ParamValue);
            ObjectPool.Spawn<Component>(WavesFab);
            ObjectPool.Spawn<Component>(LightFab);
            ObjectPool.Spawn<Component>(BlueLightFab);
            ObjectPool.Spawn<Component>(NewKiFab);
            CurrState = Staters.Starting;
        }
    }

    void LightCheckerM()
    {
        // Moves on only once the light's intensity reaches zero or below.
        if (Lighter.intensity <= 0)
        {
            CurrState = Staters.Ending;
        }
    }

    void StartingM()
    {
        // Starting ends once the duration taken from Values[4] has passed. Until then, the
        // negative filter is hidden if it is still active.
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrState = Staters.Waving;
            return;
        }
        if(NegativeFilter.activeInHierarchy)
        {
            NegativeFilter.SetActive(false);
        }
    }

    bool WavesSpawnerM()
    {
        bool Enders = false;
        // Example: if Values[7] is drawn as 3, waves spawn at counter values 0, 1, 2 and 3, which
        // is four waves, each after a fresh random interval. The next due time with the counter at
        // 4 reports that the waves are done.
        if (Values[2].ParamValue >= Values[1].ParamValue)
        {
            if (Values[10].ParamValue > Values[7].ParamValue)
            {
                Enders = true;
            }
            else
            {
                ObjectPool.Spawn<Component>(WavesFab, transform.position);
                Values[10].ParamValue++;
                Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            }
        }
        return Enders;
    }
}
