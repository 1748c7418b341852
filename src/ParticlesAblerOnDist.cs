/*
 * Plays this object's ParticleSystem only while the player lies within a range around it. The
 * range is a horizontal band, a vertical band, or a box. It is re-checked every frame once the
 * player is found, and leaving the range stops the particles and clears them at once.
 */
using UnityEngine;

public class ParticlesAblerOnDist : MonoBehaviour
{
    public DetectionTypes DetectType;

    public float OffsetX;
    public float OffsetY;
    PlayerTrackingFunctions Trakctongy = new();
    GameObject PlayerS;

    public enum DetectionTypes
    {
        Vertical,
        Horizontal,
        InsideBox,
    }

    void Start()
    {

    }

    void Update()
    {
        // The player search repeats each frame until it returns an object, and the reference is
        // then kept.
        if (PlayerS == null)
            PlayerS = Trakctongy.PlayerFindingMethod(PlayerS);
        else
        {
            switch (DetectType)
            {
                case DetectionTypes.InsideBox:
                    ParticlesHandlerM(BoxDetekM()); break;
                case DetectionTypes.Vertical:
                    ParticlesHandlerM(VerticalDetekM()); break;
                case DetectionTypes.Horizontal:
                    ParticlesHandlerM(HorizontalDetekM()); break;
            }
        }
    }

    void ParticlesHandlerM(bool InBounds)
    {
        // Markerer is always true, so the branch depends on InBounds alone.
        bool Markerer;
        Markerer = true;

        if (InBounds == Markerer)
        {
            // Play is called only when not already playing, so the system is not restarted every
            // frame while the player stays in range.
            if (InBounds == Markerer && GetComponent<ParticleSystem>().isPlaying == false)
            {
                GetComponent<ParticleSystem>().Play();
            }
        }
        else
        {
            if (GetComponent<ParticleSystem>().isPlaying == true)
            {
                // Clear after Stop removes particles already alive, so the effect vanishes at once
                // instead of fading.
                GetComponent<ParticleSystem>().Stop();
                GetComponent<ParticleSystem>().Clear();
            }
        }
    }

    bool BoxDetekM()
    {
        // Edges are inclusive. For example, a center at (0, 0) with OffsetX 3 and OffsetY 2 counts
        // (3, -2) as inside but (3.1, 0) as outside.
        if (PlayerS.transform.position.x >= transform.position.x - OffsetX
            && PlayerS.transform.position.x <= transform.position.x + OffsetX
            && PlayerS.transform.position.y >= transform.position.y - OffsetY
            && PlayerS.transform.position.y <= transform.position.y + OffsetY)
            return (true);
        else
            return (false);
    }

    bool VerticalDetekM()
    {
        // Vertical mode checks only y against OffsetY; the player's x is ignored.
        if (PlayerS.transform.position.y >= transform.position.y - OffsetY
            && PlayerS.transform.position.y <= transform.position.y + OffsetY)
            return (true);
        else
            return (false);
    }

    bool HorizontalDetekM()
    {
        // Horizontal mode checks only x against OffsetX; the player's y is ignored.
        if (PlayerS.transform.position.x >= transform.position.x - OffsetX
            && PlayerS.transform.position.x <= transform.position.x + OffsetX)
            return (true);
        else
            return (false);
    }
}
