/*
 * Runs the boss's rage bar. Spawned pieces fly to the bar, and on arrival each one queues a signed
 * chunk that is moved into the boss's current rage value a step at a time. Positive chunks raise
 * rage with the rage colour and the border on. Negative chunks lower it with the laugh colour and
 * the border off. Reaching the maximum clamps the value, drops pending chunks and shows the filled
 * border, and a balloon shows while the front chunk is positive or small.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolcarillaRageHelperScr : MonoBehaviour
{
    /// <summary>
    /// Tuning list read every frame. Index 4 is the step moved between chunk and rage value per
    /// frame, and index 5 is the colour blend factor.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject AnchorBar;
    public GameObject StaminaBarObjt;
    public GameObject AngryBallonObjt;

    /// <summary>
    /// Queue of arrived chunks, handled front first. Pieces append to it when they finish
    /// shrinking.
    /// </summary>
    public List<PlayerStaminaChinksBuilder> StamChunks = new List<PlayerStaminaChinksBuilder>();

    /// <summary>
    /// Carries the next piece's amount. SpawnChunkM sets it just before spawning, and the piece
    /// copies it in its OnEnable, so that order must hold.
    /// </summary>
    public float Holder;

    public EnemyHealthPointsScript EnemScr;
    /// <summary>
    /// Indices into the boss's Values list for the current and the maximum rage.
    /// </summary>
    public int CurrStaminaIndex;
    public int MaxStaminaIndex;


    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public Transform TargetBar;

    public Color RageColor;
    public Color LaughColor;
    public VolcarillaRageBorderScr BorderScr;
    public StaminaBarSizer FillerScr;

    public Component StaminaPieceScr;
    public Component RageUpFab;
    public Component RageDownFab;
    public Vector3 RageFabOffset;

    public enum Staters
    {
        Idle,
        Sucking,
        Filled,
    }
    public Staters CurrState;
    private void OnEnable()
    {
        if (Explorer == null)
        {

            // Points the piece prefab at this helper before its pool is created. SpawnChunkM
            // repoints the target to the stamina bar before each spawn.
            StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = gameObject;
            StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;
            ObjectPool.CreatePool(StaminaPieceScr);
            ObjectPool.CreatePool(RageUpFab);
            ObjectPool.CreatePool(RageDownFab);
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        Trackingtong.ObjectCheckDisabler(AngryBallonObjt);

        // Every enable restarts in Sucking with the balloon hidden.
        CurrState = Staters.Sucking;
    }

    // Update is called once per frame
    void Update()
    {
        // Forces the bar visible while this script runs. DeactivatorM hides it and disables the
        // script so it stays hidden.
        if (!StaminaBarObjt.activeInHierarchy)
        {
            StaminaBarObjt.SetActive(true);
        }
        AngryBallonM();
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
                break;
            case Staters.Sucking:
                SuckingM();
                break;
            case Staters.Filled:
                MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
                if (EnemScr.Values[CurrStaminaIndex].ParamValue < EnemScr.Values[MaxStaminaIndex].ParamValue)
                {
                    MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
                    CurrState = Staters.Sucking;
                }   
                break;
        }
        // Runs after the state handling and clamps rage at zero, because draining can overshoot by
        // up to one step.
        if (EnemScr.Values[CurrStaminaIndex].ParamValue < 0)
        {
            EnemScr.Values[CurrStaminaIndex].ParamValue = 0;
        }
    }

    void AngryBallonM()
    {
        if (CurrState == Staters.Sucking)
        {
            if (StamChunks.Count > 0)
            {
                // Shows the balloon when the front chunk is positive or within one step of zero.
                // Only a chunk below minus one step hides it, so with a step of 2, 5 or -1 shows
                // it and -3 hides it.
                if (StamChunks[0].StaminaYield >= 0 - Values[4].ParamValue && StamChunks[0].StaminaYield <= 0 + Values[4].ParamValue)
                {
                    Trackingtong.ObjectCheckEnabler(AngryBallonObjt);
                }
                else
                {
                    if (StamChunks[0].StaminaYield > 0)
                    {
                        Trackingtong.ObjectCheckEnabler(AngryBallonObjt);
                    }
                    else
                    {
                        Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
                    }
                }
            }
            else
            {
                Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
            }
        }
        else
        {
            Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
        }
    }

    /// <summary>
    /// Acts only on a real change, so each sound plays once per transition. Off plays clip 12 only
    /// while chunks remain, On plays clip 11, and Filled is silent.
    /// </summary>
    void MakeBorderStateM(VolcarillaRageBorderScr.Staters ToMake)
    {
        if (BorderScr.CurrState != ToMake)
        {
            switch (ToMake)
            {
                case VolcarillaRageBorderScr.Staters.Off:
                    if (StamChunks.Count > 0)
                    {
                        Trackingtong.PlayOneShotOnSecondary(EnemScr.Sounds[12].Clip);
                    }
                    
                    break;
                case VolcarillaRageBorderScr.Staters.On:
                    Trackingtong.PlayOneShotOnSecondary(EnemScr.Sounds[11].Clip);
                    break;
                case VolcarillaRageBorderScr.Staters.Filled:
                    break;
            }
            BorderScr.CurrState = ToMake;
            
        }
    }

    /// <summary>
    /// Hides the bar and disables this component so Update can no longer turn the bar back on.
    /// </summary>
    public void DeactivatorM()
    {
        if (StaminaBarObjt.activeInHierarchy)
        {
            StaminaBarObjt.SetActive(false);
        }
        enabled = false;
    }

    /// <summary>
    /// Handles overflow like SuckingM and also switches to Filled. Below the maximum it only pulls
    /// the fill colour toward rage.
    /// </summary>
    void IdleM()
    {
        if (EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
        {
            EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
            StamChunks.Clear();
            MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
            CurrState = Staters.Filled;
        }
        else
        {
            MakeFillerColorM(RageColor);
        }
    }
    /// <summary>
    /// Each frame handles the front chunk. A chunk within one step of zero is added whole and
    /// removed; otherwise one step moves between it and rage. With a step of 2, a chunk of 5 adds
    /// 2, 2, then 1 and is removed. A chunk of -5 at rage 4 drains to 2, then 0, then adds -1, and
    /// Update clamps the result to 0.
    /// </summary>
    void SuckingM()
    {
        // At or above the maximum, pending chunks are discarded but the state stays Sucking.
        if (EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
        {
            EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
            StamChunks.Clear();
            MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
        }
        else
        {
            if (StamChunks.Count > 0)
            {
                if (StamChunks[0].StaminaYield >= 0 - Values[4].ParamValue && StamChunks[0].StaminaYield <= 0 + Values[4].ParamValue)
                {
                    EnemScr.Values[CurrStaminaIndex].ParamValue += StamChunks[0].StaminaYield;
                    StamChunks[0].StaminaYield = 0;

                    StamChunks.RemoveAt(0);
                }
                else
                {
                    if (StamChunks[0].StaminaYield > 0)
                    {
                        MakeFillerColorM(RageColor);
                        MakeBorderStateM(VolcarillaRageBorderScr.Staters.On);

                        EnemScr.Values[CurrStaminaIndex].ParamValue += Values[4].ParamValue;
                        StamChunks[0].StaminaYield -= Values[4].ParamValue;
                    }
                    else
                    {
                        MakeFillerColorM(LaughColor);
                        MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);

                        if (EnemScr.Values[CurrStaminaIndex].ParamValue > 0)
                        {
                            EnemScr.Values[CurrStaminaIndex].ParamValue -= Values[4].ParamValue;
                            StamChunks[0].StaminaYield += Values[4].ParamValue;
                        }
                        else
                        {
                            EnemScr.Values[CurrStaminaIndex].ParamValue -= 0;
                            StamChunks[0].StaminaYield = 0;
                        }
                    }
                }
            }
            
         }
    }

    /// <summary>
    /// Each frame moves both gradient ends a fixed fraction of the remaining gap toward the target;
    /// a factor of 0.1 closes 10% per frame. The colour approaches the target without reaching it
    /// exactly, and the rate depends on frame rate.
    /// </summary>
    void MakeFillerColorM(Color ToMakeColor)
    {
        FillerScr.MinColor = Color.Lerp(FillerScr.MinColor, ToMakeColor, Values[5].ParamValue);
        FillerScr.MaxColor = Color.Lerp(FillerScr.MaxColor, ToMakeColor, Values[5].ParamValue);
    }

    /// <summary>
    /// Spawns a piece 0.05 lower in z that flies to the stamina bar. It also spawns an up or down
    /// marker at RageFabOffset, mirrored in x when PlayerLeft. An amount of exactly zero counts as
    /// down.
    /// </summary>
    public void SpawnChunkM(float AdderVal)
    {
        Holder = AdderVal;
        StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = StaminaBarObjt;
        StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;

        Vector3 Adder = transform.position;
        ObjectPool.Spawn(StaminaPieceScr, new Vector3(Adder.x, Adder.y, Adder.z - 0.05f));

        if (EnemScr.PlayerLeft)
        {
            Adder = transform.position + new Vector3(-RageFabOffset.x, RageFabOffset.y, RageFabOffset.z);
        }
        else
        {
            Adder = transform.position + RageFabOffset;
        }

        if (AdderVal > 0)
        {
            ObjectPool.Spawn(RageUpFab, Adder);
        }
        else
        {
            ObjectPool.Spawn(RageDownFab, Adder);
        }
    }
}
