/*
 * Covers the screen with a random number of splash textures and makes the player press a button
 * again and again to clear them, starting from the last splash in the list. OnEnable builds the
 * splashes, Splashing grows each one to full size, and Drawing counts presses against the last
 * splash, which fades as its presses run out and is removed at zero. While active, it keeps the
 * player's Explore_Movement in the OtherFigthing fight state with CoveredInShit. When the list is
 * empty, it sets the player back to Selecting and returns itself to the pool.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ShitOnScreenScr : MonoBehaviour
{
    #region Variables

    public int GuiDepther;
    /// <summary>
    /// Indices 0-9 are passed to each splash. 10 is the time of the next prompt frame and 11 the
    /// prompt interval. 12-13 are the prompt size, 14 is the drain per frame outside fighting, 15
    /// is the press sound cooldown and 16 the next time a sound may play.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    GameObject PlayerS;
    Explore_Movement Explorer;
    public int MinSplashes, MaxSplashes;
    public float SplashSpeed;
    public Texture2D[] SplashTexs, ControlTexs, KeyTexs;
    int CurrPressTex;
    public Texture2D PressTex;
    public AudioClip[] PressSounds;
    public List<ScreenShitSplashBuilder> Splashes = new List<ScreenShitSplashBuilder>();
    public enum Staters { Splashing, Drawing, Fading };
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Color ColorHolder = Color.white;
    /// <summary>
    /// With mouse and keyboard, this keeps a held stick or button from counting as a press on every
    /// frame.
    /// </summary>
    bool LimitedPress;

    #endregion

    /// <summary>
    /// The player lookup runs only on the first enable; later pooled uses keep Explorer.
    /// </summary>
    private void OnEnable()
    {
        if(Explorer == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        Splashes.Clear();
        // The int overload of Random.Range excludes the maximum, so MaxSplashes itself is never
        // rolled.
        int Splatter = UnityEngine.Random.Range(MinSplashes, MaxSplashes);

        for (int i = 0; i < Splatter; i++)
        {
            Splashes.Add(
                new ScreenShitSplashBuilder(
                    SplashTexs[UnityEngine.Random.Range(0,SplashTexs.Length)],
                    Values[0].ParamValue,
                    Values[1].ParamValue,
                    Values[2].ParamValue,
                    Values[3].ParamValue,
                    Values[4].ParamValue,
                    Values[5].ParamValue,
                    Values[6].ParamValue,
                    Values[7].ParamValue,
                    Values[8].ParamValue,
                    Values[9].ParamValue));
        }
        CurrState = Staters.Splashing;
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Splashing:
                SplashingM();
                break;
            case Staters.Drawing:
                DrawingM();
                break;
            case Staters.Fading:
                break;
        }
    }

    private void StateSettingM()
    {
        if (Explorer != null)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Fighting)
            {
                if(CurrState != Staters.Fading)
                    CurrState = Staters.Fading;
            }
        }
    }
    /// <summary>
    /// Only the last splash counts. Outside a fight it drains by Values[14] per frame instead of by
    /// presses, and an empty list ends the effect.
    /// </summary>
    private void DrawingM()
    {
        if(Splashes.Count > 0)
        {
            if (Splashes[Splashes.Count - 1].PressesLeft <= 0)
            {
                Splashes.RemoveAt(Splashes.Count - 1);
            }
            else
            {
                if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    CombatSplashM();
                }
                else
                {
                    Splashes[Splashes.Count - 1].PressesLeft -= Values[14].ParamValue;
                }
            }
        }
        else
        {
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            ObjectPool.Recycle(transform);
        }
    }
    /// <summary>
    /// Every Values[11] seconds the prompt texture advances and wraps to 0. The index is increased
    /// before use, so with two KeyTexs the frames go 1, 0, 1. Android input leaves the texture
    /// unchanged.
    /// </summary>
    private void CombatSplashM()
    {
        if(Time.time > Values[10].ParamValue)
        {
            CurrPressTex++;

            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (CurrPressTex > KeyTexs.Length - 1)
                        CurrPressTex = 0;
                    PressTex = KeyTexs[CurrPressTex];
                    break;
                case Explore_Movement.InputType.PcController:
                    if (CurrPressTex > ControlTexs.Length - 1)
                        CurrPressTex = 0;
                    PressTex = ControlTexs[CurrPressTex];
                    break;
                case Explore_Movement.InputType.AndroidScreen:
                    break;
            }

            Values[10].ParamValue = Time.time + Values[11].ParamValue;
        }

        if (Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
        {
            Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.CoveredInShit;
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }
        PressingM();
    }

    /// <summary>
    /// With mouse and keyboard, a press needs the primary input's y above 0.8 while LimitedPress is
    /// clear, and y below 0.8 clears it again. At exactly 0.8 neither branch fires.
    /// </summary>
    private void PressingM()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > 0.8f || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                {
                    if (!LimitedPress)
                    {
                        ButtonPressM();
                    }
                }
                if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < 0.8f || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 2))
                {
                    ButtonReleaseM();
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                {
                    ButtonPressM();
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 2))
                {
                    ButtonReleaseM();
                }
                break;
            case Explore_Movement.InputType.AndroidScreen:
                break;
        }
    }

    /// <summary>
    /// Every press removes one from the last splash, but the press sound is throttled to once per
    /// Values[15] seconds.
    /// </summary>
    private void ButtonPressM()
    {
        if (Time.time > Values[16].ParamValue)
        {
            Trackingtong.PlayOneShotOnSecondary(PressSounds[Trackingtong.RandomizerMethod(PressSounds.Length, 0, PressSounds.Length * 1000)]);
            Values[16].ParamValue = Time.time + Values[15].ParamValue;
        }
        Splashes[(Splashes.Count - 1)].PressesLeft--;
        LimitedPress = true;
    }
    private void ButtonReleaseM()
    {
        LimitedPress = false;
    }

    /// <summary>
    /// Eases each splash's size toward its DrawRect by SplashSpeed per frame. When every width is
    /// within 0.005 of its target (an empty list counts as done), it marks the touched enemy as
    /// BeatableGhost and moves to Drawing.
    /// </summary>
    private void SplashingM()
    {
        bool Spleshers = true;
        if(Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
        {
            Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.CoveredInShit;
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }

        for (int i = 0; i < Splashes.Count; i++)
        {
            Splashes[i].CurrRect = new Rect(Splashes[i].DrawRect.x,Splashes[i].DrawRect.y, Mathf.Lerp(Splashes[i].CurrRect.width,Splashes[i].DrawRect.width, SplashSpeed), Mathf.Lerp(Splashes[i].CurrRect.height, Splashes[i].DrawRect.height, SplashSpeed));

            if(Splashes[i].CurrRect.width < Splashes[i].DrawRect.width - 0.005f)
            {
                Spleshers = false;
            }
        }
        if (Spleshers)
        {
            if (Explorer.TouchedEnemy != null)
            {
                if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().BeatableGhost = true;
                }
            }
            LimitedPress = false;
            CurrState = Staters.Drawing;
        }
        PressingM();
    }

    /// <summary>
    /// Draws in a 1024 by 768 space through ScreenMatrixAdjuster. The press prompt is centered
    /// there, so a width of 200 puts its left edge at 512 - 100 = 412.
    /// </summary>
    private void OnGUI()
    {
        ColorHolder.a = 1.0f;
        GUI.color = ColorHolder;
        GUI.depth = GuiDepther;
        GUI.matrix = Trackingtong.ScreenMatrixAdjuster(Matrix4x4.identity);
        if(Splashes.Count > 0)
        {
            for (int i = 0; i < Splashes.Count; i++)
            {
                DrawSplashM(Splashes[i]);
            }

            if (CurrState == Staters.Drawing)
            {
                if (Explorer != null)
                {
                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        GUI.color = new Color(ColorHolder.r, ColorHolder.g, ColorHolder.b, 1.0f);
                        GUI.DrawTexture(new Rect(1024 / 2 - Values[12].ParamValue / 2, 768 / 2 - Values[13].ParamValue / 2, Values[12].ParamValue, Values[13].ParamValue), PressTex, ScaleMode.ScaleToFit);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Alpha follows the presses left, so 3 of 6 draws at 0.5. The rect is centered on half of
    /// CurrRect's position and keeps that center as it grows; x 800 with width 200 gives a left
    /// edge of 300.
    /// </summary>
    private void DrawSplashM(ScreenShitSplashBuilder Splash)
    {
        GUI.color = new Color(ColorHolder.r, ColorHolder.g, ColorHolder.b,Mathf.InverseLerp(0,Splash.MaxPressesOn, Splash.PressesLeft));
        GUI.DrawTexture(new Rect( Splash.CurrRect.x / 2 - Splash.CurrRect.width / 2, Splash.CurrRect.y / 2 - Splash.CurrRect.height / 2, Splash.CurrRect.width, Splash.CurrRect.height),Splash.SplashTex,ScaleMode.ScaleToFit);
    }

}
