/*
 * Gives the object a new random scale every time it is enabled, drawing each axis independently
 * between MinSizer and MaxSizer.
 */
using UnityEngine;

public class SizerRandomizerOnEnable : MonoBehaviour
{
    public Vector3 MinSizer;
    public Vector3 MaxSizer;
    private void OnEnable()
    {
        transform.localScale = new Vector3(Random.Range(MinSizer.x, MaxSizer.x), Random.Range(MinSizer.y, MaxSizer.y),
            Random.Range(MinSizer.z, MaxSizer.z));
    }
}
