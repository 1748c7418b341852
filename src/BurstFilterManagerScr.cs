/*
 * Fades a full-screen filter sprite in while the player is in a qualifying state and out
 * otherwise, switching a secondary camera on and off with it. Each frame after the player is
 * found, StateSetterM either starts a fade-in through InitializerM or switches to FadingOut. The
 * switch then steps the alpha with MakeColorM. A fade-in ends in Holding, which waits for
 * StateSetterM. A fade-out ends by disabling the camera and hiding the filter. The state checks
 * keep a running fade from restarting every frame.
 */
using UnityEngine;

public class BurstFilterManagerScr : MonoBehaviour
{
    public enum Staters
    { 
        FadingIn,
        Holding,
        FadingOut,
        Idle
    }


    public tk2dSprite Filter;
    public float TargetOppacity;
    public float LerpSpeed;
    public float ThreshDetect;
    private Explore_Movement Explorer;
    public Staters CurrState;
    /// <summary>
    /// When false, the filter follows the Bursting battle state. When true, ManualControl also
    /// counts, but the filter only shows while neither of the player's first two animations is
    /// playing.
    /// </summary>
    public bool SpecialCase;




    void OnStart()
    {
        CurrState = Staters.Idle;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps searching for the tagged player each frame, and nothing else runs until the player
        // is found.
        if (Explorer == null)
        {
            if (GameObject.FindWithTag("Player"))
            {
                Explorer = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
            }
        }
        else
        {
            StateSetterM();
            switch (CurrState)
            {
                case Staters.FadingIn:
                    if (MakeColorM(TargetOppacity) == true)
                    {
                        CurrState = Staters.Holding;
                    }
                    break;

                case Staters.FadingOut:
                    // Once the alpha is within ThreshDetect of zero, the secondary camera is
                    // switched off if one is tagged and has a Camera, and then the filter object
                    // is hidden.
                    if (MakeColorM(0f) == true)
                    {
                        if (GameObject.FindGameObjectWithTag("SecondaryCamera") && GameObject.FindGameObjectWithTag("SecondaryCamera").GetComponent<Camera>())
                        {
                            GameObject.FindGameObjectWithTag("SecondaryCamera").GetComponent<Camera>().enabled = false;
                        }
                        Filter.gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }


    private void StateSetterM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (SpecialCase == false)
            {
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
                {
                    if (CurrState != Staters.Idle && CurrState != Staters.FadingOut)
                    {
                        CurrState = Staters.FadingOut;
                    }
                }
                else
                {
                    // In the normal case a fade-in starts only when a burst begins, that is, while
                    // Fight_States is PreppingSword.
                    if (Explorer.Fight_States == Explore_Movement.Fighting_States.PreppingSword)
                    {
                        if (CurrState != Staters.FadingIn && CurrState != Staters.Holding)
                        {
                            InitializerM();
                        }
                    }
                }
            }
            else
            {
                tk2dSpriteAnimator Temp = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
                if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl)
                {
                    if (Temp.IsPlaying(Explorer.Anims[0].Text) == false && Temp.IsPlaying(Explorer.Anims[1].Text) == false)
                    {
                        if (CurrState != Staters.FadingIn && CurrState != Staters.Holding)
                        {
                            InitializerM();
                        }
                    }
                    else
                    {
                        if (CurrState != Staters.Idle && CurrState != Staters.FadingOut)
                        {
                            CurrState = Staters.FadingOut;
                        }
                    }
                }
                else
                {
                    if (CurrState != Staters.Idle && CurrState != Staters.FadingOut)
                    {
                        CurrState = Staters.FadingOut;
                    }
                }
            }

        }else if (Explorer.Over_State == Explore_Movement.Player_States.Other)
        {
            // Outside combat, the Other state shows the filter during the tracker's IntroMaking
            // and Selecting states.
            PlayerExperienceTracker PET = Explorer.gameObject.GetComponent<PlayerExperienceTracker>();
            if (PET.CurrState == PlayerExperienceTracker.Staters.IntroMaking || PET.CurrState == PlayerExperienceTracker.Staters.Selecting)
            {
                if (CurrState != Staters.FadingIn && CurrState != Staters.Holding)
                {
                    InitializerM();
                }
            }
            else
            {
                if (CurrState != Staters.Idle && CurrState != Staters.FadingOut)
                {
                    CurrState = Staters.FadingOut;
                }
            }
        }
        else
        {
            if (CurrState != Staters.Idle && CurrState != Staters.FadingOut)
            {
                CurrState = Staters.FadingOut;
            }
        }
    }


    /// <summary>
    /// Resetting the alpha to zero before enabling makes every fade-in start fully transparent.
    /// </summary>
    private void InitializerM()
    {
        Color Colloria = Filter.color;
        Colloria = new Color(Colloria.r, Colloria.g, Colloria.b, 0f);
        Filter.color = Colloria;
        Filter.SortingOrder = 1;
        if (GameObject.FindGameObjectWithTag("SecondaryCamera") && GameObject.FindGameObjectWithTag("SecondaryCamera").GetComponent<Camera>())
        {
            GameObject.FindGameObjectWithTag("SecondaryCamera").GetComponent<Camera>().enabled = true;
        }
        Filter.gameObject.SetActive(true);
        CurrState = Staters.FadingIn;
    }


    /// <summary>
    /// Each call closes the LerpSpeed fraction of the remaining gap, so the alpha approaches the
    /// target without reaching it exactly, and ThreshDetect decides when it counts as arrived. For
    /// example, starting at 0 with a target of 0.8 and a LerpSpeed of 0.1, successive calls give
    /// 0.08, 0.152 and 0.2168.
    /// </summary>
    private bool MakeColorM(float ToMake)
    {
        bool TargetBool = false;
        Color Colloria = Filter.color;
        Colloria = new Color(Colloria.r, Colloria.g, Colloria.b, Mathf.Lerp(Colloria.a, ToMake, LerpSpeed));
        Filter.color = Colloria;
        if(Colloria.a >= ToMake - ThreshDetect && Colloria.a <= ToMake + ThreshDetect)
        {
            TargetBool = true;
        }
        return TargetBool;
    }
}
