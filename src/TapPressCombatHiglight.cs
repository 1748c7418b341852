/*
 * Flashes a prompt icon by stepping through arrays of tk2d sprite names every PerSpriteTime
 * seconds. While Explorer is Bursting it cycles the Disabler arrays, otherwise the Useable arrays,
 * choosing the keyboard or controller array from Explorer.CurrentInput. Changed records which set
 * was last shown, so switching sets restarts the cycle.
 */
using UnityEngine;
using static Explore_Movement;

public class TapPressCombatHiglight : MonoBehaviour
{
    public Explore_Movement Explorer; 
    tk2dSprite Spritter;
    public string[] UseableKeyBoardSprites;
    public string[] UseableControllerSprites;
    public string[] DisablerKeyBoardSprites;
    public string[] DisablerControllerSprites;
    /// <summary>
    /// Shared index into whichever array is showing; the controller array is indexed with it too,
    /// so it needs at least as many entries as the keyboard array.
    /// </summary>
    int Counter;
    public float  PerSpriteTime;
    /// <summary>
    /// Time.time at which the next sprite is due; it starts at 0, so the first frame swaps right
    /// away.
    /// </summary>
    float MaxTimeHolder;
    bool Changed;
    void Start()
    {
        Changed = false;
        Counter = 0;
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        SpriteChangerM();
    }
    void SpriteChangerM()
    {
        float TimeNow = Time.time;
        if (Explorer.CurrBattleState == PlayerBattleStates.Bursting)
        {
            if(Changed == false)
            {
                // Restarting at 0 and incrementing before use means the cycle resumes at index 1;
                // with 3 sprites it shows 1, 2, 0, 1.
                Counter = 0;
                Changed = true;
            }
            if (TimeNow > MaxTimeHolder)
            {
                Counter += 1;
                if(Counter >= DisablerKeyBoardSprites.Length)
                {
                    Counter = 0;
                }
                // Any other input type changes no sprite, but the timer still moves on.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        Spritter.SetSprite(DisablerKeyBoardSprites[Counter]);
                        break;
                    case Explore_Movement.InputType.PcController:
                        Spritter.SetSprite(DisablerControllerSprites[Counter]);
                        break;
                }
                MaxTimeHolder = TimeNow + PerSpriteTime;
            }
        }
        else
        {
            if (Changed == true)
            {
                Counter = 0;
                Changed = false;
            }
            if (TimeNow > MaxTimeHolder)
            {
                Counter += 1;
                if (Counter >= UseableKeyBoardSprites.Length)
                {
                    Counter = 0;
                }
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        Spritter.SetSprite(UseableKeyBoardSprites[Counter]);
                        break;
                    case Explore_Movement.InputType.PcController:
                        Spritter.SetSprite(UseableControllerSprites[Counter]);
                        break;
                }
                MaxTimeHolder = TimeNow + PerSpriteTime;
            }
        }

    }
}
