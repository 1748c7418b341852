/*
 * Sets stamina costs and regen from purchased upgrades at start, and during fights feeds collected
 * stamina into the player in queued chunks. Each MakeChunkAdding call queues a chunk, spawns a
 * flashy counter prefab and wakes the state machine from Idle. A chunk becomes consumable once an
 * Inactive object tagged Stamina Counter is found and recycled. AddingStamina then drains the
 * front chunk by AddSpeed per frame into CurrStamina, and leaving combat drops the queue. Block
 * and parry prefabs for the shield are also pooled and spawned here.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerStaminaChinksBuilder
{
    public bool CanConsume;
    public float StaminaYield;

    public PlayerStaminaChinksBuilder(float Value)
    {
        StaminaYield = Value;
        CanConsume = false;
    }
}

public class PlayerStaminaManagerScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters
    {
        Idle,
        AwaitingFab,
        AddingStamina,
    }

    private Explore_Movement Explorer;
    /// <summary>
    /// Pending chunks. The front one is drained first and removed once its yield runs out.
    /// </summary>
    public List<PlayerStaminaChinksBuilder> Chunks = new List<PlayerStaminaChinksBuilder>();

    public string StaminaRegenUpgradePref;
    private float BaseRegenSpeed;
    /// <summary>
    /// Regen bonus per tier. Tier a+1 counts when the pref key made of StaminaRegenUpgradePref plus
    /// that number holds 1.
    /// </summary>
    public float[] AdditRegenSpeed;

    public string SwordStaminaUpgradePref;
    public int SwordStaminaUpgradesAmount;
    public int SwordStaminaReduceVal;
    public string HammerStaminaUpgradePref;
    public int HammerStaminaUpgradesAmount;
    public int HammerStaminaReduceVal;

    public float AddSpeed;
    public Component FlashyFab;
    public Vector3 SpawnPosOffset;
    public Component[] LetterFabs;
    public Component BlockFab;
    public Component ParryFab;
    public StaminaBarAnimScr BarAnimer;
    public Staters CurrState;

    private void Start()
    {
        Explorer = GetComponent<Explore_Movement>();
        // Captures the regen speed before upgrades, so RegenUpgradesCheckerM adds its bonuses to a
        // fixed base.
        BaseRegenSpeed = Explorer.StaminaRegenSpeed;
        RegenUpgradesCheckerM();
        // The pools must exist before the Spawn calls in the chunk and shield methods run.
        ObjectPool.CreatePool<Component>(FlashyFab);
        for(int a = 0; a < LetterFabs.Length; a++)
        {
            ObjectPool.CreatePool<Component>(LetterFabs[a]);
        }
        ObjectPool.CreatePool<Component>(BlockFab);
        ObjectPool.CreatePool<Component>(ParryFab);
        Chunks.Clear();
    }

    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // Paused counts as combat, so the queue survives a pause. Any other state empties it.
        if(Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Paused)
        {
            CombattingM();
        }
        else
        {
            NomCombattingM();
        }
    }

    public void RegenUpgradesCheckerM()
    {
        // Costs are reset to 3 and 6 before the upgrades subtract from them, so rerunning does not
        // stack the reductions.
        Explorer.Values[SwordStaminaReduceVal].ParamValue = 3f;
        Explorer.Values[HammerStaminaReduceVal].ParamValue = 6f;

        StaminaReducerCheckerM(SwordStaminaUpgradePref, SwordStaminaUpgradesAmount, SwordStaminaReduceVal);
        StaminaReducerCheckerM(HammerStaminaUpgradePref, HammerStaminaUpgradesAmount, HammerStaminaReduceVal);

        // Example: a base of 2 with tiers 1 and 3 owned out of [0.5, 0.5, 1] gives 3.5, and the
        // burst consume speed grows by the same 1.5.
        float ExtraAdded = BaseRegenSpeed;

        for(int a = 0; a < AdditRegenSpeed.Length; a++)
        {
            if (PlayerPrefs.GetInt(StaminaRegenUpgradePref + (a + 1)) == 1)
            {
                ExtraAdded += AdditRegenSpeed[a];
            }
        }
        Explorer.StaminaRegenSpeed = ExtraAdded;
        Explorer.BurstStaminaConsumeSpeed += (ExtraAdded - BaseRegenSpeed);
    }

    private void StaminaReducerCheckerM(string CheckPref, int Amount, int ReduceIndex)
    {
        // Subtracts 1 for each owned key, from prefix plus 1 up to prefix plus Amount. With two
        // owned, a sword cost of 3 becomes 1.
        for (int a = 0; a < Amount; a++)
        {
            if (PlayerPrefs.GetInt(CheckPref + (a + 1)) == 1)
            {
                Explorer.Values[ReduceIndex].ParamValue -= 1f;
            }
        }
    }

    public void SpawnBlockFabM()
    {
        ObjectPool.Spawn<Component>(BlockFab, this.transform.position);
    }

    public void SpawnParryFabM()
    {
        ObjectPool.Spawn<Component>(ParryFab, this.transform.position);
    }

    public void MakeChunkAddingM(float ToAdd)
    {
        Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
        ObjectPool.Spawn<Component>(FlashyFab, this.transform.position + SpawnPosOffset);
        // The letter prefab index comes from RandomizerMethod, bounded by the length of
        // LetterFabs.
        ObjectPool.Spawn<Component>(LetterFabs[Trackingtong.RandomizerMethod(LetterFabs.Length, 0, (200 * LetterFabs.Length), 0)], this.transform.position);
        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
        // Only Idle moves to AwaitingFab. A queue already in progress keeps its state and picks up
        // the new chunk.
        if(CurrState == Staters.Idle)
        {
            CurrState = Staters.AwaitingFab;
        }
    }

    public void MakeChunkAddingNoLettersM(float ToAdd)
    {
        Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
        ObjectPool.Spawn<Component>(FlashyFab, this.transform.position + SpawnPosOffset);
        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
        if (CurrState == Staters.Idle)
        {
            CurrState = Staters.AwaitingFab;
        }
    }

    private void CombattingM()
    {
        switch(CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;
            case Staters.AwaitingFab:
                AwaitingFabM();
                break;
            case Staters.AddingStamina:
                AddingStaminaM();
                break;
        }
    }

    private void IdleM()
    {
        // Closes the bar animation when it is in any state other than Idle or Shrinking.
        if(BarAnimer != null && BarAnimer.CurrState != StaminaBarAnimScr.Staters.Idle && BarAnimer.CurrState != StaminaBarAnimScr.Staters.Shrinking)
        {
            BarAnimer.DeactivateM();
        }
    }

    private void AddingStaminaM()
    {
        // Each counter that arrives marks the newest chunk consumable.
        CheckIfCanConsumeM();

        if (Chunks.Count <= 0)
        {
            BarAnimer.DeactivateM();
            CurrState = Staters.Idle;
        }
        else
        {
            // The front chunk is unlocked when it is the only chunk or the one behind it is
            // already unlocked, so a later arrival frees the earlier chunk.
            if (Chunks[0].CanConsume == false)
            {
                if(Chunks.Count == 1)
                {
                    Chunks[0].CanConsume = true;
                }
                else
                {
                    if(Chunks[1].CanConsume == true)
                    {
                        Chunks[0].CanConsume = true;
                    }
                }
            }
            else
            {
                // The yield falls even when stamina is full, so any surplus is dropped. With
                // AddSpeed 2, a chunk of 5 goes 3, 1, -1 and is removed on the third frame.
                if (Explorer.CurrStamina < Explorer.MaxStamina)
                {
                    Explorer.CurrStamina += AddSpeed;
                }
                Chunks[0].StaminaYield -= AddSpeed;
                if (Chunks[0].StaminaYield <= 0)
                {
                    Chunks.RemoveAt(0);
                }
            }
        }
    }

    private void CheckIfCanConsumeM()
    {
        // Recycles at most one Inactive counter per call. Marking it InPool first keeps it from
        // being found again.
        GameObject[] Counters = GameObject.FindGameObjectsWithTag("Stamina Counter");
        if (Counters.Length > 0)
        {
            for (int b = 0; b < Counters.Length; b++)
            {
                if (Counters[b] != null && Counters[b].activeInHierarchy)
                {
                    FlashyStaminaFabScr ChunkScr = Counters[b].GetComponent<FlashyStaminaFabScr>();

                    if (ChunkScr.CurrState == FlashyStaminaFabScr.Staters.Inactive)
                    {
                        ChunkScr.CurrState = FlashyStaminaFabScr.Staters.InPool;
                        ObjectPool.Recycle<Transform>(Counters[b].transform);
                        if (Chunks.Count > 0)
                        {
                            Chunks[Chunks.Count - 1].CanConsume = true;
                        }
                        SoundChunkFeedingM();
                        break;
                    }
                }
            }
        }
    }

    private void AwaitingFabM()
    {
        // The first counter to arrive unlocks the front chunk, activates the bar and starts the
        // draining.
        GameObject[] Counters = GameObject.FindGameObjectsWithTag("Stamina Counter");
        if (Counters.Length > 0)
        {
            for (int b = 0; b < Counters.Length; b++)
            {
                if (Counters[b] != null && Counters[b].activeInHierarchy)
                {
                    FlashyStaminaFabScr ChunkScr = Counters[b].GetComponent<FlashyStaminaFabScr>();

                    if (ChunkScr.CurrState == FlashyStaminaFabScr.Staters.Inactive)
                    {
                        ChunkScr.CurrState = FlashyStaminaFabScr.Staters.InPool;
                        ObjectPool.Recycle<Transform>(Counters[b].transform);
                        Chunks[0].CanConsume = true;
                        SoundChunkFeedingM();
                        BarAnimer.ActivateM();
                        CurrState = Staters.AddingStamina;
                        break;
                    }
                }
            }
        }
    }

    public void SoundChunkFeedingM()
    {
        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[26].Clip);
    }

    private void NomCombattingM()
    {
        if(Chunks.Count > 0)
        {
            CurrState = Staters.Idle;
            Chunks.Clear();
        }
    }
}
