/*
 * Chooses the main-menu character in Start from the DisplayVillainOnMainMenu pref and plays its
 * idle clip: 0 picks the hero, 1 the player, and any other value keeps the inspector choice.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class MainMenuCharacterScript : MonoBehaviour
{
    public enum CharacterChose {Hero,Player}
    public CharacterChose CharacterDisplay;
    private tk2dSpriteAnimator Animalia;

    public string HeroIdle;
    public string HeroRun;

    public string PlayerIdle;
    public string PlayerRun;
    public string PlayerDeath;

    // Start is called before the first frame update
    void Start()
    {
        Animalia = GetComponent<tk2dSpriteAnimator>();
        //Set a preference about it from the main menu
        switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
        {
            case 0:
                {
                    CharacterDisplay = CharacterChose.Hero;
                }
                break;
            case 1:
                {
                    CharacterDisplay = CharacterChose.Player;
                }
                break;
        }

        // A missing pref reads as 0, so the hero is shown by default.
        switch (CharacterDisplay)
        {
            case CharacterChose.Hero:
                {
                    Animalia.Play(HeroIdle);
                }
                break;
            case CharacterChose.Player:
                {
                    Animalia.Play(PlayerIdle);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
