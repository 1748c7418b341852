/*
 * Mirrors a set of sprites horizontally while a dialog component is enabled and mirrors them back
 * once it is disabled. The two states make each flip happen once per change of the dialog's
 * enabled flag. A null Dialogger makes Update do nothing.
 */
using UnityEngine;

public class SpriteFlipperForDialogScr : MonoBehaviour
{
    public DialogScript Dialogger;
    public tk2dSprite[] Spritters;
    public enum Staters
    {
        Idle,
        Talking
    };
    public Staters CurrState;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Dialogger != null)
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    {
                        // This is checked every frame while idle, so the flip happens on the first
                        // frame the dialog is enabled.
                        if (Dialogger.enabled)
                        {
                            DoFlipM();
                            CurrState = Staters.Talking;
                        }
                        break;
                    }
                case Staters.Talking:
                    {
                        if (!Dialogger.enabled)
                        {
                            DoFlipM();
                            CurrState = Staters.Idle;
                        }
                        break;
                    }
            }
        }
    }

    void DoFlipM()
    {
        if (Spritters.Length > 0)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                if (Spritters[i] != null)
                {
                    // Toggles rather than sets, so a sprite that was already flipped shows
                    // unflipped during dialog; the second toggle restores each sprite's original
                    // facing. Null entries are skipped.
                    Spritters[i].FlipX = !Spritters[i].FlipX;
                }
            }
        }
    }
}
