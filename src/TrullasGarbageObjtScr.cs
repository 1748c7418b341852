/*
 * Spawns a random prefab from ThrashFabs at this position at random intervals, from pools that
 * Start creates for each non-null entry. Values works as a timer: entry 0 is the next spawn time,
 * 1 the last spawn time, 2 the current time, and entries 3 and 4 bound the gap.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrullasGarbageObjtScr : MonoBehaviour
{
    public Component[] ThrashFabs;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private void Start()
    {
        if (ThrashFabs.Length != 0)
        {
            for (int i = 0; i < ThrashFabs.Length; i++)
            {
                if (ThrashFabs[i] != null)
                {
                    ObjectPool.CreatePool(ThrashFabs[i]);
                }
            }
        }
    }

    private void Update()
    {
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            if (ThrashFabs.Length != 0)
            {
                int Spawner = Random.Range(0, ThrashFabs.Length);
                // If the pick lands on a null slot, nothing spawns this time, but the timer still
                // resets.
                if (ThrashFabs[Spawner] != null)
                {
                    ObjectPool.Spawn(ThrashFabs[Spawner], transform.position);
                }
            }
            Values[1].ParamValue = Values[2].ParamValue;
            // Example: a spawn at time 10 with a gap range of 1 to 3 sets the next spawn between
            // 11 and 13.
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }
}
