/*
 * While one of the listed player animations plays, spawns pooled breath objects at that
 * animation's offset from the player, at random intervals.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerIceBreathManagerScr : MonoBehaviour
{
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<StringAndOffsetBuilder> AnimsOffsets = new List<StringAndOffsetBuilder>();

    public Component BreathFab;

    public bool Left = false;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void Start()
    {
        ObjectPool.CreatePool(BreathFab);
    }
    void Update()
    {
        // Finds the player and then its components over the first frames, doing nothing else until
        // both are cached.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }

        if (Explorer == null)
        {
            PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            return;
        }

        // Values needs at least five entries: 0 is the next spawn time, 1 the last spawn, 2 the
        // current time, and 3 and 4 the interval range. Example: a spawn at 10 with range 1 to 3
        // schedules the next between 11 and 13.
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // The first playing animation wins; with none playing, nothing is scheduled and the
            // check repeats each frame.
            for (int i = 0; i < AnimsOffsets.Count; i++)
            {
                if (PlayerMinator.IsPlaying(AnimsOffsets[i].Texter))
                {
                    Left = AnimsOffsets[i].Booler;

                    ObjectPool.Spawn(BreathFab, PlayerS.transform.position + AnimsOffsets[i].Offset);

                    Values[1].ParamValue = Values[2].ParamValue;

                    Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);

                    break;
                }
            }
        }
    }
}
