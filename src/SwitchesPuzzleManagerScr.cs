/*
 * Runs a switch puzzle whose solution is a set of switch numbers, which must all be pressed while
 * some other switch is still active. IniM numbers the switches from 1. It either shows the solved
 * layout, with all switches inactive and the blocker hidden, or activates every switch, depending
 * on a saved pref. Each switch press calls SwitchPressM, which records the number, deactivates
 * that switch, and either finishes the puzzle or, once no other switch is left active, resets
 * everything and writes a failure pref. The Sounds list must hold at least four clips, since
 * indexes 0 to 3 are played.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchesPuzzleManagerScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
    public PrefsBuilderScript ClearedPref;
    public PrefsBuilderScript FailedPref;
    private int NumberOfSwitches;
    public GameObject[] Switches;
    private PuzzleSwitchScr[] SwitchesScrs;

    public GameObject Blocker;
    private BlueYellowBlockerScr BlockerScr;

    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    public List<int> CorrectCombination = new List<int>();
    public List<int> EnteredCombination = new List<int>();

    private void Start()
    {
        IniM();
    }

    private void Update()
    {
       
    }

    private void IniM()
    {
        NumberOfSwitches = Switches.Length + 1;
        SwitchesScrs = new PuzzleSwitchScr[Switches.Length];

        //check if done
        if (PlayerPrefs.GetInt(ClearedPref.PrefName) == ClearedPref.PrefValue)
        {
            //Switches made
            for (int i = 0; i < Switches.Length; i++)
            {
                // Switch numbers are 1-based, which is why SwitchPressM reads
                // SwitchesScrs[PressedNumber - 1].
                SwitchesScrs[i] = Switches[i].GetComponent<PuzzleSwitchScr>();
                SwitchesScrs[i].SwitchNumber = i + 1;
                // In the solved state every switch is inactive and the blocker GameObject is
                // turned off.
                SwitchesScrs[i].MakeState(PuzzleSwitchScr.Staters.Inactive);
            }

            //Block made
            Blocker.SetActive(false);
        }
        else
        {
            //Switches made
            for (int i = 0; i < Switches.Length; i++)
            {
                SwitchesScrs[i] = Switches[i].GetComponent<PuzzleSwitchScr>();
                SwitchesScrs[i].SwitchNumber = i + 1;
                // BlockerScr is fetched only in this unsolved branch, and FinalCorrectPressM
                // relies on it.
                SwitchesScrs[i].MakeState(PuzzleSwitchScr.Staters.Active);
            }

            //Block Getted
            BlockerScr = Blocker.GetComponent<BlueYellowBlockerScr>();
        }
    }


    public void SwitchPressM(int PressedNumber)
    {
        // Active stays true only when no switch other than the pressed one is still active.
        bool Active = true;
        bool Correct = false;

        //check if any of the other switches are active
        for (int i = 0; i < SwitchesScrs.Length; i++)
        {
            // The pressed switch itself is skipped, so a press by the last remaining active switch
            // leaves Active true.
            if (SwitchesScrs[i].CurrState == PuzzleSwitchScr.Staters.Active && i != PressedNumber - 1)
            {
                Active = false;
                break;
            }
        }

        //make press sound
        if (!Active)
        {
            // The plain press sound plays only when other switches remain active; the last press
            // plays the reset sounds instead.
            Trackingong.PlayOneShotOnSecondary(Sounds[0].Clip);
        }


        //check if correct number
        for (int i = 0; i < CorrectCombination.Count; i++)
        {
            // This only tests membership of the pressed number, not its place in the order.
            if(PressedNumber == CorrectCombination[i])
            {
                Correct = true;
                break;
            }
        }


        //add to combination entered
        EnteredCombination.Add(PressedNumber);



        //check if other switches are still active
        if (!Active)
        {
            //check if correct
            if (Correct)
            {
                //check if got all numbers
                if (EnteredCombination.Count == CorrectCombination.Count)
                {
                    //check if have to reset because of same numbers
                    bool GoodToGo = true;
                    bool Growrabbit = false;
                    // This verifies that every entered number appears in CorrectCombination,
                    // ignoring order. For example, with a correct set of [2, 4], pressing 3 then 2
                    // fills both slots, but 3 fails the check, so switch 2 is simply turned off.
                    for (int i = 0; i < EnteredCombination.Count; i++)
                    {
                        Growrabbit = false;
                        for (int s = 0; s < CorrectCombination.Count; s++)
                        {
                            if (EnteredCombination[i] == CorrectCombination[s])
                            {
                                Growrabbit = true;
                            }
                        }

                        //if got a whole row of false then make it so
                        if (!Growrabbit)
                        {
                            GoodToGo = false;
                        }
                    }


                    //sucess or reset
                    if (GoodToGo)
                    {
                        // FinalCorrectPressM is reached only when the counts match and every entry
                        // is in the correct set.
                        FinalCorrectPressM();
                    }
                    else//reset
                    {
                        SwitchesScrs[PressedNumber - 1].MakeState(PuzzleSwitchScr.Staters.Inactive);
                    }
                   
                }
                else//not got all numbers
                {
                    SwitchesScrs[PressedNumber - 1].MakeState(PuzzleSwitchScr.Staters.Inactive);
                }

            }
            else//not correct
            {
                // A wrong number turns its switch off. The next press by the last active switch
                // then falls into the reset branch below.
                SwitchesScrs[PressedNumber - 1].MakeState(PuzzleSwitchScr.Staters.Inactive);
            }

        }
        else//no other switch left active
        {
            // This is the reset branch: the entered list starts over, all switches are reactivated
            // with Used cleared, and the failure pref is saved.
            EnteredCombination = new List<int>();

            //play sound
            Trackingong.PlayOneShotOnSecondary(Sounds[1].Clip);
            Trackingong.PlayOneShotOnSecondary(Sounds[2].Clip);

            //resetting all of them
            for (int i = 0; i < SwitchesScrs.Length; i++)
            {
                SwitchesScrs[i].Used = false;
                SwitchesScrs[i].MakeState(PuzzleSwitchScr.Staters.Active);
            }

            //mark fail prefs
            if(PlayerPrefs.GetInt(FailedPref.PrefName) != FailedPref.PrefValue)
            {
                // The failure pref is written only if it does not already hold the fail value.
                PlayerPrefs.SetInt(FailedPref.PrefName, FailedPref.PrefValue);
            }
            
        }
    }

    private void FinalCorrectPressM()
    {
        
        // This method deactivates all switches, tells the blocker to hide, plays the success
        // sounds and saves the cleared pref, so IniM starts in the solved layout on later loads.
        // It then disables this component.
        if(EnteredCombination.Count == CorrectCombination.Count)
        {
            //close blocker
            for (int i = 0; i < Switches.Length; i++)
            {
                SwitchesScrs[i].MakeState(PuzzleSwitchScr.Staters.Inactive);
            }
            // The blocker is hidden through its state, not by deactivating the GameObject as IniM
            // does.
            BlockerScr.CurrState = BlueYellowBlockerScr.Staters.Hidding;
            Trackingong.PlayOneShotOnSecondary(Sounds[3].Clip);


            //sucess sound or feed
            Trackingong.PlayEureka();


            //mark cleared prefs
            PlayerPrefs.SetInt(ClearedPref.PrefName, ClearedPref.PrefValue);


            //deactivate script completly
            this.enabled = false;
        }
    }
}
