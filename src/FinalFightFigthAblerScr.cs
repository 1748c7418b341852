/*
 * Turns its particle system into a proximity effect. It plays while the player's x lies within the
 * collider's x bounds widened by Offset on both sides, and stops and clears otherwise.
 */
using UnityEngine;

public class FinalFightFigthAblerScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private float MinX;
    private float MaxX;
    public float Offset;
    private GameObject PlayerS;

    // Use this for initialization
    void Start()
    {
        // Bounds of 2 to 6 with Offset 1 give the range 1 to 7. They are read before the box
        // collider is removed.
        MinX = GetComponent<Collider>().bounds.min.x - Offset;
        MaxX = GetComponent<Collider>().bounds.max.x + Offset;
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();
        Destroy(GetComponent<BoxCollider>());
    }

    // Update is called once per frame
    void Update()
    {
        AblingM();
    }

    private void AblingM()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            // Despite the name, Z holds the player's x.
            float Z = PlayerS.transform.position.x;
            if (Z >= MinX && Z <= MaxX)
            {
                // The isPlaying checks keep Play and Stop from being called every frame.
                if (!GetComponent<ParticleSystem>().isPlaying)
                {
                    GetComponent<ParticleSystem>().Play();
                }
            }
            else
            {
                if (GetComponent<ParticleSystem>().isPlaying)
                {
                    GetComponent<ParticleSystem>().Stop();
                    GetComponent<ParticleSystem>().Clear();
                }
            }
        }
    }
}
