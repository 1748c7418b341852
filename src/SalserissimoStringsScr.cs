/*
 * Builds one object pool for each of the two prefabs on Start, then spawns either prefab at the
 * fixed SpawnPoint on request, so the spawn methods rely on Start having run first.
 */
using UnityEngine;

public class SalserissimoStringsScr : MonoBehaviour {

    public Component ShortString;
    public Component LongString;

	public Vector3 SpawnPoint;
	void Start () {
        ObjectPool.CreatePool<Component>(ShortString);
        ObjectPool.CreatePool<Component>(LongString);
    }
	
    public void SpawnShortString() {
        ObjectPool.Spawn<Component>(ShortString, SpawnPoint);
    }

    public void SpawnLongString() {
        ObjectPool.Spawn<Component>(LongString, SpawnPoint);
    }
}
