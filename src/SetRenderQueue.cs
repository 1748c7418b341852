/*
 * In Awake, sets each material's render queue from the matching entry of m_queues. It stops at the
 * shorter array, so extra materials keep their queue.
 */
using UnityEngine;


/// <summary>
/// Sets the render queue for the target material.
/// </summary>
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    [SerializeField]
    protected int[] m_queues = new int[]{3000};

    protected void Awake()
    {
        Material[] mats = GetComponent<Renderer>().materials;
        for (int i = 0; i < mats.Length && i < m_queues.Length; ++i)
        {
            mats[i].renderQueue = m_queues[i];

        }
    }
}
