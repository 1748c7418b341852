/*
 * Restores an item the helper carries when a saved preference says so. Awake hides the item. It
 * then either moves to Setting, when PlayerPrefs holds ActiveCarryPref's value under its name, or
 * disables the component so Update never runs. In Setting, Update polls each frame until the
 * helper manager exists. SetItM then shows the item, hands it to the helper and leaves the state
 * Active, which has nothing more to do.
 */
using UnityEngine;

public class VolcanoCarryNpcManagerScr : MonoBehaviour
{
    public enum Staters
    {
        Booting,
        Setting,
        Active
    }

    GameObject PlayerS;

    public PrefsBuilderScript ActiveCarryPref;
    public GameObject CarryingObjt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;

    private void Awake()
    {
        CurrState = Staters.Booting;

        if(PlayerPrefs.GetInt(ActiveCarryPref.PrefName) == ActiveCarryPref.PrefValue)
        {
            CarryingObjt.SetActive(false);
            CurrState = Staters.Setting;
        }
        else
        {
            CarryingObjt.SetActive(false);
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.Setting:

                SettingM();

                break;
        }
    }

    private void SettingM()
    {
        if(Trackingtong.FindHandyManager() != null)
        {
            SetItM();
        }
    }

    /// <summary>
    /// Public, so it can also be called directly; it finds the player first if none is cached.
    /// </summary>
    public void SetItM()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }

        CarryingObjt.SetActive(true);
        Trackingtong.MakeHandyCarry(CarryingObjt);
        CurrState = Staters.Active;
    }
}
