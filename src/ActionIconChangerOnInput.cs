/*
 * Shows an input prompt icon on a 2D Toolkit sprite that swaps between keyboard and controller art
 * to match the player's current input type. Awake builds the sprite names from the two base names,
 * shows the keyboard art and, unless NoResizing, fixes the icon's world scale. Update waits until
 * the player object is found. Then, by CurrState, it either swaps one static sprite (Simple) or
 * cycles four numbered frames (Old). Inactive and Active change nothing each frame.
 */
using UnityEngine;

///Class the changes the action icons (such as Interact/press Screenshot) depending on inputs for smolder, also confort method for button sprite sheets
public class ActionIconChangerOnInput : MonoBehaviour
{
    ///Holder for the player griking inputs, gets Explore Movement cuz I am too lazy lol
    private Explore_Movement PlayerInput;
    ///pic to be displayed
    private tk2dSprite DisplaySprite;
    ///holds the name of the controller icons on the WHOLE sprite collection of the game
    public string ControllerSprite;
    ///same but for keyboard
    public string KeyboardSprite;
    ///names of the animated controller sprites, one for each frame
    private string[] AnimatedControlSprites;
    ///same as above but keybroad version
    private string[] AnimatedKeyboardSprites;
    ///cur puc
    private int CurrPrit;
    ///holds max time holder for the aniamtoin
    private float MaxTimeHolder;
    ///sets per sprite in the animation IN SECONDSE! 
    private float PerSpriteTime = 0.2f;
    /// <summary>
    /// ParentReSizerM uses these as the transform scale and the tk2dSprite scale. With LargerIcon
    /// both are multiplied by LargerMult first, so LargerMult 2 gives 2.1 and 0.285.
    /// </summary>
    private float ScaleSizer = 1.05f;
    private float SpriteSizer = 0.1425f;
    public float LargerMult = 1f;
    public bool NoResizing;
    public bool LargerIcon;
    ///Enum for States, simple if and so onm
    public Staters CurrState;
    public enum Staters
    {
        Old,Inactive,Active,Simple
    }
    private void Awake()
    {
        //GEt components
        DisplaySprite = GetComponent<tk2dSprite>();
        // Only Simple uses the plain base names. Every other state expects four sprites named
        // after the base name with a space and 1 to 4 appended, so a base name X gives X 1 through
        // X 4.
        if (CurrState != Staters.Simple)
        {
            //createa 3dT arrays so the anim can be animated
            AnimatedControlSprites = new string[4];
            AnimatedKeyboardSprites = new string[4];
            for (int i = 0; i < AnimatedControlSprites.Length; i++)
            {
                //MAKES ARRAYS ACTIVELKLLLYYY
                AnimatedControlSprites[i] = ControllerSprite + " " + (i + 1);
                AnimatedKeyboardSprites[i] = KeyboardSprite + " " + (i + 1);
            }
            //INIIEM DEFAULTER
            DisplaySprite.SetSprite(AnimatedKeyboardSprites[0]);
            //needs resizing? do it then
            if (!NoResizing)
            {
                ParentReSizerM();
            }
        }
        else
        {
            DisplaySprite.SetSprite(KeyboardSprite);
        }
    }
    /// <summary>
    /// Gives the icon a fixed world scale regardless of its parent. Detaching first makes
    /// localScale equal the world scale, and reassigning transform.parent keeps that world scale by
    /// adjusting the local one.
    /// </summary>
    private void ParentReSizerM()
    {
        //SWAPARERTER
        Transform PrePaeirnM = transform.parent;
        //it has to be free so it does not scale, gaude,
        transform.parent = null;
        if (!LargerIcon)
        {
            //sizing
            transform.localScale = new Vector3(ScaleSizer, ScaleSizer, 1f);
            DisplaySprite.scale = new Vector3(SpriteSizer, SpriteSizer, SpriteSizer);
        }
        else
        {
            // These multiply the fields themselves, so repeated calls would compound; it is only
            // called from Awake.
            ScaleSizer *= LargerMult;
            SpriteSizer *= LargerMult;
            transform.localScale = new Vector3(ScaleSizer, ScaleSizer, 1f);
            DisplaySprite.scale = new Vector3(SpriteSizer, SpriteSizer, SpriteSizer);
        }
       //put back
        transform.parent = PrePaeirnM;
    }
    /// <summary>
    /// Anime initier
    /// </summary>
    void OnEnable()
    {
        CurrPrit = 0;
        // The first frame switch comes one PerSpriteTime (0.2 s) after enabling, and re-enabling
        // always restarts at frame 0.
        MaxTimeHolder = Time.time + PerSpriteTime; //will switch after because now there is no egsiter time, 
    }

    void Update()
    {
        UberM();
    }
    ///make a function tos mkae it more tidy aaa
    private void UberM()
    {
        //FINDO PLAYER DUN MOVE UNTIL TIES
        if (PlayerInput == null)
        {
            // This frame only looks up the player, by its exact object name, so the icon starts
            // reacting on the next Update.
            GameObject PlayerObject = GameObject.Find("Main Character(Clone)");
            if (PlayerObject != null)
                PlayerInput = PlayerObject.GetComponent<Explore_Movement>();
            return;
        }
        //choose between states
        switch (CurrState)
        {
            case Staters.Old:
                OldIconM();
                break;
            case Staters.Simple:
                SimpleSpriteM();
                break;
            case Staters.Inactive:
                break;
            case Staters.Active:
                break;
            default:
                break;
        }
    }
    ///takes inputo wether its contorller or keyboard and choses between this two iccons
    private void SimpleSpriteM()
    {
        // A sprite is set only when the current name differs, so SetSprite is not called every
        // frame. Other input types leave the icon unchanged.
        switch (PlayerInput.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (DisplaySprite.CurrentSprite.name != KeyboardSprite)
                    DisplaySprite.SetSprite(KeyboardSprite);
                break;
            case Explore_Movement.InputType.PcController:
                if (DisplaySprite.CurrentSprite.name != ControllerSprite)
                    DisplaySprite.SetSprite(ControllerSprite);
                break;
            default:
                break;
        }
    }
    private void InactiveIconM()
    {

    }
 
    float Tir;
    ///Used to play the anim adjusting after a delay, very cool beans yea 
    private void OldIconM()
    {
        Tir = Time.time;
        //Checkster if it changes, yea yea
        if (Tir > MaxTimeHolder)
        {
            //this holder
            if (CurrPrit >= AnimatedControlSprites.Length - 1)
            {
                CurrPrit = 0;
            }
            else
            {
                CurrPrit++;
            }
            //Make the next cutrh
            MaxTimeHolder = Tir + PerSpriteTime;
            // On a step frame no sprite is set; the new index shows on the following Update.
            return;
        }
        //Normal Changer by input
        switch (PlayerInput.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (DisplaySprite.CurrentSprite.name != AnimatedKeyboardSprites[CurrPrit])
                    DisplaySprite.SetSprite(AnimatedKeyboardSprites[CurrPrit]);
                break;
            case Explore_Movement.InputType.PcController:
                if (DisplaySprite.CurrentSprite.name != AnimatedControlSprites[CurrPrit])
                    DisplaySprite.SetSprite(AnimatedControlSprites[CurrPrit]);
                break;
            default:
                break;
        }
    }
}
