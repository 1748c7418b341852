/*
 * Dims the light by LightKillSpeed every frame. At zero intensity it hands itself back to
 * ObjectPool.Recycle if Dies is set; otherwise it just stays dark.
 */
using UnityEngine;

public class AttackLightKiller2 : MonoBehaviour
{
    public float LightKillSpeed;
    public bool Dies;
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

        else if (GetComponent<Light>().intensity <= 0f && Dies == true)
        {
            ObjectPool.Recycle<AttackLightKiller2>(this);
        }
    }
}
