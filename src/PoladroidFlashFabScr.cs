/*
 * Draws a full-screen white overlay in OnGUI whose alpha fades in to MaxOppacity, holds for a
 * random time, fades out, and then the object returns to the pool. When the fade-in first passes
 * half of MaxOppacity it tries once to damage the player. If no damage landed and the player is
 * still fighting at the end, stamina is added. With Damage at zero there is no damage, no combat
 * failsafe and no stamina.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidFlashFabScr : MonoBehaviour
{
    //Scripts
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS; Explore_Movement Explorer;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //Graphics
    public Texture2D WhiteFilter; Color Colort = Color.white;
    /// <summary>
    /// Hitted records that the single damage attempt was made; HittedPlayer records that it
    /// actually landed.
    /// </summary>
    public int Damage; bool Hitted; bool HittedPlayer;
    public float StaminaRegen;
    [Range(0.0f,1.0f)] public float MaxOppacity;
    //Movements
    public enum Staters { FadingIn = 0, Holding = 2, FadingOut = 3 }
    public Staters CurrState;

    void OnEnable()
    {
        if (Explorer == null) 
        { 
            PlayerS = GameObject.FindGameObjectWithTag("Player"); 
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        Colort.a = 0f; Hitted = false; HittedPlayer = false;
        CurrState = Staters.FadingIn;
    }
    void Update() { UberM(); }
    /// <summary>
    /// Draws every GUI pass using the current alpha.
    /// </summary>
    void OnGUI() { GUI.depth = 6; GUI.color = Colort; GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter); }

    void UberM() 
    {
        PlayerCombatFailsafeM();
        switch (CurrState)
        {
            case Staters.FadingIn: FadingInM(); break;
            case Staters.Holding: HoldingM(); break;
            case Staters.FadingOut: FadingOutM(); break;
        }
    }
    void PlayerCombatFailsafeM()
    {
        // Leaving combat skips straight to fading out.
        if(Explorer != null && Damage > 0 && Explorer.Over_State != Explore_Movement.Player_States.Fighting && CurrState != Staters.FadingOut)
        { CurrState = Staters.FadingOut; }
    }
    void DamagePlayerM()
    {
        // No damage if the player is already hurting, damaged, bursting or ducking; the attempt is
        // still spent because FadingInM sets Hitted anyway.
        if (Damage > 0 && !HittedPlayer && Explorer.Fight_States != Explore_Movement.Fighting_States.Hurting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
        {
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) { Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting; Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged; HittedPlayer = true; }
        }
    }
    void FadingOutM() 
    { 
        // Alpha drops by Values[6] per frame; the object is recycled once it reaches zero or
        // below.
        float Alpha = Colort.a; if(Alpha <= 0f) 
        {
            if (!HittedPlayer && Damage > 0 && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            { PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen); }
            ObjectPool.Recycle(transform);
        }
        else { Alpha = Alpha - Values[6].ParamValue; Colort.a = Alpha; }
    }
    void HoldingM()
    { Values[2].ParamValue = Time.time; if (Values[2].ParamValue > Values[0].ParamValue) { CurrState = Staters.FadingOut; } }
    void FadingInM() 
    {
        float Alpha = Colort.a;
        // Alpha can overshoot: with MaxOppacity 0.8 and step 0.25 it goes 0.25, 0.5 (damage, being
        // above 0.4), 0.75, 1.0, then holds for a random time between Values[4] and Values[5].
        if (Alpha >= MaxOppacity) { Values[2].ParamValue = Time.time; Values[1].ParamValue = Values[2].ParamValue; Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue); CurrState = Staters.Holding; }
        else { Alpha = Alpha + Values[3].ParamValue; if (!Hitted && Alpha > (MaxOppacity / 2f)) { DamagePlayerM(); Hitted = true; } Colort.a = Alpha; }
    }
}
