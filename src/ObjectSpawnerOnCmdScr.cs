/*
 * Spawns a pooled copy of the Fabb prefab at this object's x and y with a fixed z, and can recycle
 * a live clone. Start must create the pool before SpawnM or CheckSpawnClearingM is used.
 */
using UnityEngine;

public class ObjectSpawnerOnCmdScr : MonoBehaviour
{
    public Component Fabb;
    public PrefsBuilderScript Preffer;
    [SerializeField]
    private bool Testing;

    void Start()
    {
        ObjectPool.CreatePool(Fabb);
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so this recycles at most one active clone per
    /// call, matched by the Unity clone name suffix.
    /// </summary>
    public void CheckSpawnClearingM()
    {
        if (Fabb != null && GameObject.Find(Fabb.name + "(Clone)") != false)
            ObjectPool.Recycle(GameObject.Find(Fabb.name + "(Clone)").transform);
    }

    public void SpawnM()
    {
        if (Testing == true)
            ObjectPool.Spawn(Fabb, new Vector3(transform.position.x, transform.position.y, -0.092863f));
        else
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a PrefValue of 0 also spawns when
            // the key was never saved. Testing skips this check.
            if (PlayerPrefs.GetInt(Preffer.PrefName) == Preffer.PrefValue)
                ObjectPool.Spawn(Fabb, new Vector3(transform.position.x, transform.position.y, -0.092863f));
        }
    }
}
