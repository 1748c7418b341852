/*
 * Flips sprites horizontally once an enabled dialog reaches line FlipDialog, and flips them back
 * when the dialog is disabled. Each transition flips the sprites only once.
 */
using UnityEngine;

public class SpritesFlipperOnDialogScr : MonoBehaviour
{
    public DialogScript Dialogger;
    public int FlipDialog;
    public tk2dSprite[] Spritters;
    public enum Staters
    {
        Inactive,
        Active
    };
    public Staters CurrState;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                {
                    // Entering Active requires a non-null Dialogger, which the Active branch then
                    // relies on without checking.
                    if(Dialogger != null && Dialogger.enabled && Dialogger.CurrentDialog >= FlipDialog)
                    {
                        FlipEmM();
                        CurrState = Staters.Active;
                    }
                    break;
                }
            case Staters.Active:
                {
                    // Turning off the dialog returns the state to Inactive, so a later dialog
                    // reaching FlipDialog flips the sprites again.
                    if (!Dialogger.enabled)
                    {
                        FlipEmM();
                        CurrState = Staters.Inactive;
                    }
                    break;
                }
        }
	}
    void FlipEmM()
    {
        if (Spritters.Length > 0)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                if (Spritters[i] != null)
                {
                    // Toggles each sprite's current flip, so the second call restores the facing
                    // the sprites had before the first; null entries are skipped.
                    Spritters[i].FlipX = !Spritters[i].FlipX;
                }
            }
        }
    }
}
