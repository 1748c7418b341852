/*
 * The enemy side of the stamina drain. While enabled, it keeps the stamina bar visible and its
 * text showing the enemy's current stamina. In Sucking, while the enemy is attacking, it spawns
 * pieces at the player at random intervals, takes stamina from the player on each spawn and moves
 * the queued chunks into the enemy's stamina a little each frame. When the enemy's stamina reaches
 * its maximum, it clamps the value, clears the queue, stops the audio, calls
 * MakeCombatBlowiePrepM(true) and settles in Filled. The three index fields select slots in
 * EnemScr.Values. The helper's own Values hold the next spawn time (0), the last spawn time (1),
 * the interval range (2–3) and the amount moved per frame (4).
 */
using System.Collections.Generic;
using UnityEngine;

public class BlowieSuckingHelperScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public List<PlayerStaminaChinksBuilder> StamChunks = new List<PlayerStaminaChinksBuilder>();

    public GameObject StaminaBarObjt;
    public TextMesh Textert;
    public EnemyHealthPointsScript EnemScr;

    public int CurrStaminaIndex;
    public int MaxStaminaIndex;
    public int StaminaModderIndex;

    GameObject PlayerS;

    Explore_Movement Explorer;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Transform TargetBar;

    public Component StaminaPieceScr;

    public Staters CurrState;

    public enum Staters
    {
        Idle, Sucking, Filled
    }

    void OnEnable()
    {

        // Runs on the first enable only: it points the piece prefab at this helper before the pool
        // is created and finds the player. Later enables reuse the cached player.
        if (Explorer == null)
        {
            StaminaPieceScr.GetComponent<BlowieSuckedStaminaPieceScr>().TargetObjt = gameObject;
            StaminaPieceScr.GetComponent<BlowieSuckedStaminaPieceScr>().SuckManager = this;

            ObjectPool.CreatePool(StaminaPieceScr);

            Trackingtong.PlayerFindingMethod2(ref PlayerS);

            Explorer = PlayerS.GetComponent<Explore_Movement>();

        }

        // Every enable starts again in Sucking.
        CurrState = Staters.Sucking;
    }

    void Update()
    {

        // The bar is shown again every frame while the component runs; DeactivatorM hides it and
        // disables the component, so Update stops showing it.
        if (!StaminaBarObjt.activeInHierarchy)
        {
            StaminaBarObjt.SetActive(true);
        }

        switch (CurrState)
        {
            case Staters.Idle:

                IdleM();

                break;
            case Staters.Sucking:
                SuckingM();
                break;
            case Staters.Filled:
                break;
        }

        MakeTextStaminaNumber();
    }

    void MakeTextStaminaNumber()
    {
        if(Textert != null)
        {
            Textert.text = Mathf.RoundToInt(EnemScr.Values[CurrStaminaIndex].ParamValue).ToString();
        }
    }

    public void DeactivatorM()
    {
        if (StaminaBarObjt.activeInHierarchy)
        {
            StaminaBarObjt.SetActive(false);
        }

        enabled = false;
    }

    void IdleM()
    {
        if (EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
        {
            EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;

            StamChunks.Clear();

            CurrState = Staters.Filled;
        }
    }

    /// <summary>
    /// Public counterpart of the full-stamina branch in SuckingM: it fills the enemy's stamina,
    /// drops the queued chunks, stops the audio and moves to Filled.
    /// </summary>
    public void PlayerStaminaClearedM()
    {
        EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;

        StamChunks.Clear();

        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        EnemScr.MakeCombatBlowiePrepM(true);

        CurrState = Staters.Filled;
    }

    void SuckingM()
    {
        if (EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
        {
            EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;

            StamChunks.Clear();

            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            EnemScr.MakeCombatBlowiePrepM(true);

            CurrState = Staters.Filled;
        }
        else
        {
            if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
            {
                // Values[0] is the next spawn time; with a 2–3 range of 1 to 3 and a spawn at
                // t=10, the next one falls between t=11 and t=13.
                if (Time.time > Values[0].ParamValue)
                {

                    // Sets the prefab's target and manager again before each spawn.
                    StaminaPieceScr.GetComponent<BlowieSuckedStaminaPieceScr>().TargetObjt = gameObject;
                    StaminaPieceScr.GetComponent<BlowieSuckedStaminaPieceScr>().SuckManager = this;

                    Vector3 PlayerPos = PlayerS.transform.position;

                    // Spawns at the player's position, 0.05 lower on z.
                    ObjectPool.Spawn(StaminaPieceScr, new Vector3(PlayerPos.x, PlayerPos.y, PlayerPos.z - 0.05f));

                    Explorer.CurrStamina -= EnemScr.Values[StaminaModderIndex].ParamValue;

                    Values[1].ParamValue = Time.time;
                    Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
                }

                if (StamChunks.Count > 0)
                {
                    // Only the oldest chunk drains. With a yield of 1.0 and Values[4] of 0.25, the
                    // enemy gains 0.25 on each of four frames, and the chunk is removed on the
                    // fifth frame.
                    if (StamChunks[0].StaminaYield > 0f)
                    {
                        EnemScr.Values[CurrStaminaIndex].ParamValue += Values[4].ParamValue;

                        StamChunks[0].StaminaYield -= Values[4].ParamValue;
                    }
                    else
                    {
                        StamChunks.RemoveAt(0);
                    }
                }
            }
            else
            {
                // When the attack ends, pending chunks are dropped and the helper goes to Idle,
                // which only watches for full stamina.
                StamChunks.Clear();
                CurrState = Staters.Idle;
            }

        }
    }

}
