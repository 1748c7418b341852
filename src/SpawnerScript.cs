/*
 * Keeps the count of ForestLeaves-tagged objects up to MaxItems by spawning one pooled Prefab per
 * frame at a random point inside the configured box. The count includes every object with that tag
 * in the scene, not only those spawned here.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
	public Component Prefab;

	public int MaxItems;
	public GameObject[] Counter;

	public float MinXSpawn;
	public float MaxXSpawn;
	public float MinYSpawn;
	public float MaxYSpawn;
	public float MinZSpawn;
	public float MaxZSpawn;


	private void Start ()
	{
		ObjectPool.CreatePool<Component>(Prefab);
	}
	
	private void Update ()
	{
		Counter = GameObject.FindGameObjectsWithTag("ForestLeaves");
		if(Counter.Length < MaxItems)
		{
			ObjectPool.Spawn<Component>(Prefab, new Vector3(Random.Range(MinXSpawn,MaxXSpawn), Random.Range(MinYSpawn,MaxYSpawn),Random.Range(MinZSpawn,MaxZSpawn)));
		}
	}
}
