/*
 * Serializable set of tk2d sprite names for one input scheme: a base sprite for idle and one
 * sprite per direction.
 */
using UnityEngine;

[System.Serializable]
public class SupportHudScrBuilder
{
   public string BaseSprite;
   public string LeftSprite;
   public string RightSprite;
   public string UpSprite;
   public string DownSprite;
}
