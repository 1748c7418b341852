/*
 * Animates a HUD hint sprite that shows which direction is held on the secondary input. Update
 * runs a small state machine: in Idle it watches for a direction, and in a direction state it
 * waits for the stick or keys to return to the dead zone. Each frame the sprite for the current
 * state is taken from the keyboard set or the controller set, according to the input type on
 * Explore_Movement. Sprite names come from two SupportHudScrBuilder records.
 */
using UnityEngine;

public class SupporHudSpriteChangerScr : MonoBehaviour
{
    /// <summary>
    /// The sprite component is fetched lazily on the first enable and reused after that.
    /// </summary>
    private tk2dSprite Spritter;

    public enum Staters
    {
        Idle, Left, Right, Up, Down
    }

    [SerializeField] private Explore_Movement Explorer;
    public SupportHudScrBuilder ControllerSprittes, KeyboardSprittes;

    public Staters CurrState;

    private void OnEnable()
    {
        if(Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        // Every enable starts at Idle, so a direction held while the object was disabled is
        // detected again from scratch.
        CurrState = Staters.Idle;
    }

    private void Update()
    {
        // The state check runs before MakeFeedM in the same frame, so a new direction's sprite
        // appears on the frame it is detected.
        switch (CurrState)
        {
            case Staters.Idle:
                IdlePressDetectM();

                MakeFeedM(KeyboardSprittes.BaseSprite, ControllerSprittes.BaseSprite);

                break;
            case Staters.Left:
                // Direction states only ever return to Idle. For example, swinging from left
                // straight to right without passing through the ±0.5 dead zone keeps the Left
                // sprite.
                NullPressDetectM();

                MakeFeedM(KeyboardSprittes.LeftSprite, ControllerSprittes.LeftSprite);

                break;
            case Staters.Right:
                NullPressDetectM();

                MakeFeedM(KeyboardSprittes.RightSprite, ControllerSprittes.RightSprite);

                break;
            case Staters.Up:
                NullPressDetectM();

                MakeFeedM(KeyboardSprittes.UpSprite, ControllerSprittes.UpSprite);

                break;
            case Staters.Down:
                NullPressDetectM();

                MakeFeedM(KeyboardSprittes.DownSprite, ControllerSprittes.DownSprite);
                break;
        }
    }

    private void MakeFeedM(string KeyFeed, string ControlFeed)
    {
        // For an input type other than these two, the sprite is left as it is.
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                MakeSpritterM(KeyFeed);
                break;
            case Explore_Movement.InputType.PcController:
                MakeSpritterM(ControlFeed);
                break;
        }
    }

    private void MakeSpritterM(string ToMake)
    {
        // The name check keeps SetSprite from being called every frame with the same sprite.
        if(Spritter.CurrentSprite.name != ToMake)
        {
            Spritter.SetSprite(ToMake);
        }
    }

    private void IdlePressDetectM()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // The thresholds are tested in a fixed order: left, right, down, up. A diagonal
                // such as (-0.8, 0.8) therefore picks Left, and any value from -0.5 to 0.5 on both
                // axes stays Idle.
                if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x < -0.5f)
                {
                    CurrState = Staters.Left;
                }
                else if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f)
                {
                    CurrState = Staters.Right;
                }
                else if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f)
                {
                    CurrState = Staters.Down;
                }
                else if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
                {
                    CurrState = Staters.Up;
                }
                break;
            case Explore_Movement.InputType.PcController:
                // This uses the same tests as the keyboard case, all reading the same
                // SecondaryInputVector.
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x < -0.5f)
                {
                    CurrState = Staters.Left;
                }
                else if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f)
                {
                    CurrState = Staters.Right;
                }
                else if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f)
                {
                    CurrState = Staters.Down;
                }
                else if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
                {
                    CurrState = Staters.Up;
                }
                break;
        }
       
    }

    private void NullPressDetectM()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // Idle is reached only when both axes are inside the closed range -0.5 to 0.5.
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x <= 0.5f
                    && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y <= 0.5f)
                {
                    CurrState = Staters.Idle;
                }

                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x <= 0.5f
                    && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y <= 0.5f)
                {
                    CurrState = Staters.Idle;
                }

                break;
        }

    }
}
