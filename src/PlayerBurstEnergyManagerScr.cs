/*
 * Turns damage into burst energy for Explore_Movement by queuing chunks and draining them into
 * CurrBurstEnergy a fixed step per frame. Damage arrives in two ways: a nonzero Val, measured
 * against the player's own MaxHealth, and EnemyAddingStaminaM calls, measured against the enemy's
 * MaxHP and scaled by DamageOnEnemyMult. Idle watches for Val. AddingStamina drains the queue
 * front to back and returns to Idle when it is empty. AwaitingFab does nothing in Update and
 * accepts no enemy chunks.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBurstEnergyManagerScr : MonoBehaviour
{
    public enum Staters
    {Idle, AwaitingFab, AddingStamina};
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Pending chunks, consumed oldest first. Idle discards them once the meter is full.
    /// </summary>
    public List<PlayerStaminaChinksBuilder> Chunks = new List<PlayerStaminaChinksBuilder>();
    /// <summary>
    /// Pending damage amount, reset to zero once it has been turned into a chunk.
    /// </summary>
    public int Val;
    public GameObject MeterObjt;
    PlayerHeatlhScript HealthScr;
    Explore_Movement Explorer;
    /// <summary>
    /// Energy moved per frame, independent of frame time.
    /// </summary>
    public float BurstAddingSpeed;
    public float DamageOnEnemyMult;

    // Use this for initialization
    void Start ()
    {
        HealthScr = GetComponent<PlayerHeatlhScript>();
        Explorer = GetComponent<Explore_Movement>();
    }
	
	// Update is called once per frame
	void Update ()
    {

        switch (CurrState)
        {
            case Staters.Idle:
                AwaitingHealthDiffM();
                break;
            case Staters.AddingStamina:
                AddingBurstEnergyM();
                break;
        }
	}

    void AddingBurstEnergyM()
    {
        //first conversion stage
        if (Val != 0)
        {
            // Example: Val 25, MaxHealth 100 and MaxBurstEnergy 50 give 0.25 times 50, which is
            // 12.5 energy. InverseLerp clamps, so a Val above MaxHealth yields at most one full
            // meter and a negative Val yields nothing.
            float NewDiff = Val;
            NewDiff = Mathf.InverseLerp(0, HealthScr.MaxHealth, NewDiff);
            NewDiff *= Explorer.MaxBurstEnergy;
            Chunks.Add(new PlayerStaminaChinksBuilder(NewDiff));
            Chunks[(Chunks.Count - 1)].CanConsume = true;
            Val = 0;
        }
        //Process packet conversion
        if (Chunks.Count > 0)
        {
            //primary conversion section
            if (Chunks[0].StaminaYield > 0)
            {
                // Example: with BurstAddingSpeed 0.5, a 12.5 chunk takes 25 frames to drain.
                Explorer.CurrBurstEnergy += (BurstAddingSpeed);
                Chunks[0].StaminaYield -= BurstAddingSpeed;
            }
            else
            {

                // An exhausted chunk is removed on the following frame, and no energy is added
                // that frame.
                Chunks.RemoveAt(0);
            }
        }
        //Caping
        else
        {
            // An empty queue ends the filling phase.
            CurrState = Staters.Idle;
        }

    }

    //Primarily Enemies adding to this
    public void EnemyAddingStaminaM(int Damage, int MaxHP)
    {
        float NewDiff = 0;
        switch (CurrState)
        {
            case Staters.Idle:
                NewDiff = Damage;
                // Example: Damage 30 on MaxHP 120, with DamageOnEnemyMult 0.5 and MaxBurstEnergy
                // 50, gives 0.25 times 0.5 times 50, which is 6.25.
                NewDiff = Mathf.InverseLerp(0, MaxHP, NewDiff);
                NewDiff *= DamageOnEnemyMult;
                NewDiff *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(NewDiff));
                Chunks[Chunks.Count - 1].CanConsume = true;
                CurrState = Staters.AddingStamina;
                break;
            // While already draining, the new chunk just joins the queue and the state stays the
            // same.
            case Staters.AddingStamina:
                NewDiff = Damage;
                NewDiff = Mathf.InverseLerp(0, MaxHP, NewDiff);
                NewDiff *= DamageOnEnemyMult;
                NewDiff *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(NewDiff));
                Chunks[Chunks.Count - 1].CanConsume = true;
                break;
        }
    }

    void AwaitingHealthDiffM()
    {
        // Val is only consumed while the meter is below max. At or above max, Val stays pending
        // and any queued chunks are discarded.
        if(Explorer.CurrBurstEnergy < Explorer.MaxBurstEnergy)
        {
            if (Val != 0)
            {
                float NewDiff = Val;
                NewDiff = Mathf.InverseLerp(0, HealthScr.MaxHealth, NewDiff);
                NewDiff *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(NewDiff));
                Chunks[(Chunks.Count - 1)].CanConsume = true;
                Val = 0;
                CurrState = Staters.AddingStamina;

            }
        }
        else
        {
            if(Chunks.Count > 0)
            Chunks.Clear();
        }
       
    }
}
