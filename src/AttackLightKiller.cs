/*
 * Dims the attached light by LightKillSpeed every frame, which makes it a per-frame rate rather
 * than per-second, and deactivates the object once the intensity reaches zero.
 */
using UnityEngine;

public class AttackLightKiller : MonoBehaviour
{
    public float LightKillSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Light>().intensity > 0f)
        {
            GetComponent<Light>().intensity -= LightKillSpeed;
        }

        else if (GetComponent<Light>().intensity <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
