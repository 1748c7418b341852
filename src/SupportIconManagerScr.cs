/*
 * Drives a HUD icon that swaps between unused and used sprites as the matching input is held. Each
 * frame Update sets Using from input according to CurrObjt. Potion follows button 22. Crouch
 * follows a downward push on either input vector, and also snaps the icon to the keyboard or
 * controller position. SpritterSetterM then picks one of four sprite names from Using and the
 * input type on Explore_Movement.
 */
using UnityEngine;

public class SupportIconManagerScr : MonoBehaviour
{
    public Explore_Movement Explorer;

    public enum WhichOne
    {
        Potion, Crouch, Jumper
    }

    private tk2dSprite Spritter;

    public string UnUsedKeyboardSprite;
    public string UsedKeyboardSprite;
    public string UnUsedControllerSprite;
    public string UsedControllerSprite;

    /// <summary>
    /// Using persists between frames; each Update only flips it when the input state differs.
    /// </summary>
    private bool Using;

    public Vector3 KeyPos, ControlPos;
    public WhichOne CurrObjt;


    private void Start()
    {
        // The sprite is fetched in Start, before the first Update uses it.
        Spritter = GetComponent<tk2dSprite>();
    }

    private void Update()
    {
        // WhichOne.Jumper has no case, so for that icon Using stays false and the unused sprite is
        // shown.
        switch (CurrObjt)
        {
            case WhichOne.Potion:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(22))
                {
                    if(!Using)
                    {
                        Using = true;
                    }
                }
                else
                {
                    if (Using)
                    {
                        Using = false;
                    }
                }
                
                break;
            case WhichOne.Crouch:
               
                // The position is only managed for the Crouch icon.
                PooserM();
                // A y value below -0.5 on either the secondary or the primary vector counts as
                // crouching; for example, a primary y of -0.6 is enough on its own.
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f)
                {
                    if (!Using)
                    {
                        Using = true;
                    }
                }
                else
                {
                    if (Using)
                    {
                        Using = false;
                    }
                }
                break;
        }

       

        // The sprite is refreshed every frame, so switching input type also switches the icon even
        // when Using has not changed.
        SpritterSetterM(Using);
    }

    private void PooserM()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                CheckPooserM(KeyPos);
                break;
            case Explore_Movement.InputType.PcController:
                CheckPooserM(ControlPos);
                break;
        }
    }

    private void CheckPooserM(Vector3 Feed)
    {
        // The position is written only when it differs from the target.
        if (transform.localPosition != Feed)
        {
            transform.localPosition = Feed;
        }
    }

    private void SpritterSetterM(bool Used)
    {
        if (!Used)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:

                    // Any other input type leaves the sprite unchanged in both branches.
                    MakeSpritterM(UnUsedKeyboardSprite);

                    break;
                case Explore_Movement.InputType.PcController:

                    MakeSpritterM(UnUsedControllerSprite);

                    break;
            }
        }
        else
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:

                    MakeSpritterM(UsedKeyboardSprite);

                    break;
                case Explore_Movement.InputType.PcController:

                    MakeSpritterM(UsedControllerSprite);

                    break;
            }
        }
    }



    private void MakeSpritterM(string ToMake)
    {
        // Comparing by name avoids resetting the same sprite each frame.
        if(Spritter.CurrentSprite.name != ToMake)
        {
            Spritter.SetSprite(ToMake);
        }
    }
}
