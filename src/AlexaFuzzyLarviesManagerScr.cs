/*
 * Pools a larva prefab and, while Active, spawns one at a left point and one at a right point on
 * independent random timers. It starts Inactive, so other code must set CurrState to Active.
 * ExplodeThemLarviesM tells every tagged larva to explode and stops spawning.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlexaFuzzyLarviesManagerScr : MonoBehaviour
{
    public Component FuzzyLarvies;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Vector3 LeftSpawnPos;
    public Vector3 RightSpawnPos;
    public Staters CurrState;
    public enum Staters
    {
        Active, Inactive
    }
    // Start is called before the first frame update
    void Start()
    {
        ObjectPool.CreatePool<Component>(FuzzyLarvies);
        CurrState = Staters.Inactive;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Active:
                ActiveM(); 
                break;
            case Staters.Inactive:
                //nothing
                break;
            default:
                break;
        }
    }
    ///Cool active sick spawn
    private void ActiveM()
    {
        // Values[0] is the current time, Values[1] and Values[2] are the next left and right spawn
        // times, and Values[3] to Values[4] is the random gap. For example, a spawn at 5 s with a
        // 1 to 3 range schedules the next one between 6 and 8 s.
        Values[0].ParamValue = Time.time;
        if (Values[0].ParamValue > Values[1].ParamValue)
        {
            ObjectPool.Spawn(FuzzyLarvies, LeftSpawnPos);
            Values[1].ParamValue = Values[0].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        if (Values[0].ParamValue > Values[2].ParamValue)
        {
            ObjectPool.Spawn(FuzzyLarvies, RightSpawnPos);
            Values[2].ParamValue = Values[0].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }
    /// <summary>
    /// Method to call from the last talk to force explosion of all enemies and stop spawning
    /// </summary>
    public void ExplodeThemLarviesM()
    {
        // Only objects tagged Counting 1 that also carry FuzzyLarvieScr are exploded.
        GameObject[] Larvitus = GameObject.FindGameObjectsWithTag("Counting 1");
        for (int i = 0; i < Larvitus.Length; i++)
        {
            if (Larvitus[i].GetComponent<FuzzyLarvieScr>())
            {
                Larvitus[i].GetComponent<FuzzyLarvieScr>().ExplodeMeM();
            }
        }
        CurrState = Staters.Inactive;
    }
}
