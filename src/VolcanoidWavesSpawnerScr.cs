/*
 * A pooled one-shot spawner. Each enable releases a left wave and a right wave at its position,
 * then returns itself to the pool at once. Its pools are created on the first enable only.
 */
using UnityEngine;

public class VolcanoidWavesSpawnerScr : MonoBehaviour
{
    private bool Setted;
    public Component WaveL;
    public Component WaveR;
    void OnEnable()
    {
        if (!Setted)
        {
            ObjectPool.CreatePool(WaveL);
            ObjectPool.CreatePool(WaveR);
            Setted = true;
        }
        ObjectPool.Spawn(WaveL, transform.position);
        ObjectPool.Spawn(WaveR, transform.position);
        ObjectPool.Recycle(transform);
    }
}
