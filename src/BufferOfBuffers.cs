/*
 * Holds a serializable float array that starts empty rather than null.
 */
using UnityEngine;

[System.Serializable]
public class BufferOfBuffers
{
    public float[] Buffer;

    public BufferOfBuffers()
    {
        Buffer = new float[0];
    }
    
}
