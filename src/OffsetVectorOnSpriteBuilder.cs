/*
 * Serializable pairing of a sprite frame name with a Vector3 offset. The constructor copies an
 * entry, or builds a mirrored one for the opposite facing.
 */
using UnityEngine;

[System.Serializable]
public class OffsetVectorOnSpriteBuilder
{
    public string SpriteName;
    public Vector3 OffsetForSprite;

    public OffsetVectorOnSpriteBuilder(OffsetVectorOnSpriteBuilder Base, bool Inverted)
    {
        // Mirroring negates only x and replaces every 'L' in the name with 'R'. For example, (0.4,
        // 1, 0) for "RunL" becomes (-0.4, 1, 0) for "RunR".
        if (Inverted == true)
        {
            OffsetForSprite = new Vector3(-Base.OffsetForSprite.x, Base.OffsetForSprite.y, Base.OffsetForSprite.z);
            SpriteName = Base.SpriteName.Replace('L', 'R');
        }
        else
        {
            OffsetForSprite = Base.OffsetForSprite;
            SpriteName = Base.SpriteName;
        }

    }
}
