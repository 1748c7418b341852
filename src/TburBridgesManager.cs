/*
 * Shrinks or grows a group of tk2d tiled sprites horizontally. Setting CurrState to Receding or
 * Growing starts the change, and it returns to Receded or Full once the last sprite passes MinSize
 * or the starting width.
 */
using UnityEngine;

public class TburBridgesManager : MonoBehaviour
{
    
    public float MinSize; 
    float MaxSize;
    public float Speed;
    [SerializeField] tk2dTiledSprite[] Spritters;
    public Staters CurrState;
    public enum Staters {Full, Receding, Receded, Growing }
    // Start is called before the first frame update
    void Start()
    {
        // The first sprite's starting width is the full size that growing stops at.
        MaxSize = Spritters[0].dimensions.x;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Receding:
                ShrinkingM();
                break;
            case Staters.Growing:
                GrowingM();
                break;
        }
    }
    void GrowingM()
    {
        // Only the last sprite is checked, and every sprite changes by the same step, so widths
        // may overshoot by up to one frame's step.
        if(Spritters[Spritters.Length - 1].dimensions.x < MaxSize)
        {
            for(int I = 0; I < Spritters.Length; I++)
            {
                Vector2 NewDimensions = new Vector2(Spritters[I].dimensions.x  + (Speed * Time.deltaTime), Spritters[I].dimensions.y);
                Spritters[I].dimensions = NewDimensions;
            }
        }
        else
            CurrState = Staters.Full;
    }
    void ShrinkingM()
    {
        if (Spritters[Spritters.Length - 1].dimensions.x > MinSize)
        {
            for (int I = 0; I < Spritters.Length; I++)
            {
                // With Speed 2 and deltaTime 0.5, each width drops by 1 this frame.
                Vector2 NewDimensions = new Vector2(Spritters[I].dimensions.x - (Speed * Time.deltaTime), Spritters[I].dimensions.y);
                Spritters[I].dimensions = NewDimensions;
            }
        }
        else
            CurrState = Staters.Receded;
    }
}
