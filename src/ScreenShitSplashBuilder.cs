/*
 * Serializable record for one splash: a texture, a random press count and a random draw rectangle,
 * all rolled once in the constructor with UnityEngine.Random.
 */
using UnityEngine;

[System.Serializable]
public class ScreenShitSplashBuilder
{

   public Texture2D SplashTex;
   public float MaxPressesOn;
   public float PressesLeft;

   public Rect DrawRect;

   public Rect CurrRect;

   public ScreenShitSplashBuilder(Texture2D FeedTex,float MinPresses,float MaxPresses,float MinRectX
       , float MaxRectX, float MinRectY, float MaxRectY, float MinSizerX, float MaxSizerX,float MinSizerY,float MaxSizerY)
   {
       SplashTex = FeedTex;
       MaxPressesOn = Random.Range(MinPresses, MaxPresses);
       // PressesLeft starts full while MaxPressesOn keeps the rolled total; both stay unrounded
       // floats.
       PressesLeft = MaxPressesOn;

       DrawRect = new Rect(Random.Range(MinRectX, MaxRectX), Random.Range(MinRectY, MaxRectY),
           Random.Range(MinSizerX, MaxSizerX), Random.Range(MinSizerY, MaxSizerY));

       CurrRect = new Rect();
   }

}
