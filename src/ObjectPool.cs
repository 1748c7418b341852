/*
 * Spawn hands out a new copy of the prefab as it stands at that moment, at the position given (its
 * Awake, OnEnable and Start run as any new object's do), since callers set fields on the prefab just
 * before spawning it and many pooled scripts set themselves up only in Start. Recycle takes the clone
 * out of play for good: it is switched off at once and destroyed. Nothing is kept for reuse, so
 * CreatePool has nothing to do.
 */
using UnityEngine;

public static class ObjectPool
{
	public static void CreatePool<T>(T prefab) where T : Component
	{
	}

	// Without a position the clone stands where the prefab stands, as Instantiate would put it.
	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		T Clone = Object.Instantiate(prefab, position, rotation);
		// A prefab kept switched off makes switched-off clones.
		Clone.gameObject.SetActive(true);
		return Clone;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		obj.gameObject.SetActive(false);
		Object.Destroy(obj.gameObject);
	}
}
