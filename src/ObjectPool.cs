/*
 * Keeps clones of prefabs for reuse, one pool per prefab. Spawn hands out a free clone (set active
 * again, so its OnEnable runs on every spawn) or makes a new one, and Recycle turns a clone off and
 * gives it back to its prefab's pool. A prefab that was never CreatePool'd gets its pool on its
 * first Spawn; an object that did not come from a pool is destroyed by Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	// Free clones, by the prefab's GameObject.
	static Dictionary<GameObject, List<GameObject>> Pools = new Dictionary<GameObject, List<GameObject>>();
	// Clones in use, and the prefab each one belongs to.
	static Dictionary<GameObject, GameObject> Spawned = new Dictionary<GameObject, GameObject>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		PoolFinderM(prefab.gameObject);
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
		List<GameObject> Pool = PoolFinderM(prefab.gameObject);

		// A free clone lost to a scene load reads as null and is dropped.
		while (Pool.Count > 0)
		{
			GameObject Obj = Pool[Pool.Count - 1];
			Pool.RemoveAt(Pool.Count - 1);
			if (Obj == null)
			{
				continue;
			}
			Obj.transform.position = position;
			Obj.transform.rotation = rotation;
			Spawned[Obj] = prefab.gameObject;
			Obj.SetActive(true);
			return (T)Obj.GetComponent(prefab.GetType());
		}

		T Clone = Object.Instantiate(prefab, position, rotation);
		Spawned[Clone.gameObject] = prefab.gameObject;
		// A prefab kept switched off makes switched-off clones.
		if (!Clone.gameObject.activeSelf)
		{
			Clone.gameObject.SetActive(true);
		}
		return Clone;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		GameObject Obj = obj.gameObject;
		GameObject Prefab;
		if (Spawned.TryGetValue(Obj, out Prefab))
		{
			Spawned.Remove(Obj);
			PoolFinderM(Prefab).Add(Obj);
			Obj.SetActive(false);
		}
		else if (!InAnyPoolM(Obj))
		{
			// Not one of ours; a second Recycle of a pooled clone does nothing.
			Object.Destroy(Obj);
		}
	}

	static List<GameObject> PoolFinderM(GameObject Prefab)
	{
		List<GameObject> Pool;
		if (!Pools.TryGetValue(Prefab, out Pool))
		{
			Pool = new List<GameObject>();
			Pools[Prefab] = Pool;
		}
		return Pool;
	}

	static bool InAnyPoolM(GameObject Obj)
	{
		foreach (List<GameObject> Pool in Pools.Values)
		{
			if (Pool.Contains(Obj))
			{
				return true;
			}
		}
		return false;
	}
}
