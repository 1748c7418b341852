/*
 * Dark overlay filters that fade out while the player is inside one and fade back in everywhere
 * else. Update finds the player first; after that, PosCheckerM tests the player's x and y against
 * each filter's collider bounds widened by Offset and picks the first match. The fade routines
 * then step each filter's alpha by FadeSpeed and copy the colour to every tk2dSprite under that
 * filter. Alpha moves by a fixed amount per frame, so the fade speed depends on frame rate.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable wrapper, so each filter sprite can be listed in the inspector.
/// </summary>
[System.Serializable]
public class BlackFiltersBuilder
{
    public tk2dSprite Filter;
}

public class BlackFiltersManagerScr : MonoBehaviour
{
    public List<BlackFiltersBuilder> FiltersArray = new List<BlackFiltersBuilder>();

    public float FadeSpeed;
    public float Offset;

    GameObject PlayerS;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {

    }

    void Update()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            PosCheckerM();
        }
    }

    void PosCheckerM()
    {

        int Unfaded = 0;
        bool Detecter = false;

        for (int a = 0; a < FiltersArray.Count; a++)
        {
            Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);

            Collider FilterPos = FiltersArray[a].Filter.gameObject.GetComponent<Collider>();

            // The bounds are widened by Offset on every side; bounds of 0 to 10 on x with Offset 1
            // accept x from -1 to 11. Only the first listed filter that contains the player is
            // chosen, so where filters overlap, earlier entries win.
            if (PlayerPos.x >= FilterPos.bounds.min.x - Offset)
            {
                if (PlayerPos.x <= FilterPos.bounds.max.x + Offset)
                {
                    if (PlayerPos.y >= FilterPos.bounds.min.y - Offset)
                    {
                        if (PlayerPos.y <= FilterPos.bounds.max.y + Offset)
                        {
                            Unfaded = a;

                            Detecter = true;

                            break;
                        }
                    }
                }
            }
        }



        if (Detecter)
        {
            UnfadeAndFade(Unfaded);
        }
        else
        {
            UnfadeAndFade();
        }

    }

    void UnfadeAndFade(int Unfaded)
    {

        for (int a = 0; a < FiltersArray.Count; a++)
        {

            Color SpriteColor = FiltersArray[a].Filter.color;

            if (a == Unfaded)
            {
                // Nothing clamps alpha, so it can step past 0 or 1 by up to FadeSpeed; for
                // example, 0.05 with FadeSpeed 0.1 becomes -0.05.
                if (SpriteColor.a > 0f)
                {
                    SpriteColor.a -= FadeSpeed;
                }
            }
            else
            {
                if (SpriteColor.a < 1f)
                {
                    SpriteColor.a += FadeSpeed;
                }
            }

            // GetComponentsInChildren includes the filter's own sprite, so the new colour is
            // written back to the filter itself, and the next frame continues from it.
            tk2dSprite[] SlaveSprites = FiltersArray[a].Filter.gameObject.GetComponentsInChildren<tk2dSprite>();

            for (int b = 0; b < SlaveSprites.Length; b++)
            {
                SlaveSprites[b].color = SpriteColor;
            }
        }
        

    }

    /// <summary>
    /// Used when no filter contains the player: every filter steps back toward opaque.
    /// </summary>
    void UnfadeAndFade()
    {
        for (int a = 0; a < FiltersArray.Count; a++)
        {

            Color SpriteColor = FiltersArray[a].Filter.color;

            if (SpriteColor.a < 1f)
            {
                SpriteColor.a += FadeSpeed;
            }

            tk2dSprite[] SlaveSprites = FiltersArray[a].Filter.gameObject.GetComponentsInChildren<tk2dSprite>();

            for (int b = 0; b < SlaveSprites.Length; b++)
            {
                SlaveSprites[b].color = SpriteColor;
            }

        }  
    }
}
