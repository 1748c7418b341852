/*
 * Keeps randomized clouds spawning from this object's position. Start pools each prefab in Clouds
 * and gives it the spawner's direction. Every frame, Update counts objects tagged "Explosion".
 * While that count is under CloudsLimit, it runs a self-restarting spawn coroutine, and it stops
 * the coroutine once the limit is reached. Each spawn picks one of the first four prefabs,
 * rewrites that prefab's scale, flips, opacity, speed and target, then spawns it from the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudsSpawnerScript : MonoBehaviour
{
	public CloudMoveScript.Directions CloudsDirection;
	public int CloudsLimit;
	/// <summary>
	/// WaitTime, SpawnY and the size, speed and opacity arrays are read only at indexes 0 and 1, so
	/// each needs at least two entries.
	/// </summary>
	public float[] WaitTime; //0 is min random, 1 is max random
	public float CloudsTargetX;
	public float[] SpawnY; //0 is min randomizer, 1 is max
	public float[] CloudsSizesX; //0 is min randomizer, 1 is max
	public float[] CloudsSizesY; //0 is min randomizer, 1 is max
	public float[] CloudsSpeeds; //0 is min randomizer, 1 is max
	public float[] CloudOppacities; //0 is min randomizer, 1 is max
	public Component[] Clouds;
	private GameObject[] CloudsInScene; //we will use this to keep track of how many clouds are in the scene currently
	/// <summary>
	/// Prevents a second spawn chain from starting while one runs. Start clears it after pooling,
	/// and Update clears it whenever it stops all coroutines.
	/// </summary>
	private bool StartedRutine = true;

    void Start()
    {
		for (int i = 0; i < Clouds.Length; i++)
		{
			Clouds[i].GetComponent<CloudMoveScript>().Direction = CloudsDirection;
			ObjectPool.CreatePool<Component>(Clouds[i]);
		}
		StartedRutine = false;
    }

    
    void Update()
    {
		CloudsInScene = GameObject.FindGameObjectsWithTag("Explosion");
		if (CloudsInScene.Length < CloudsLimit)
		{
			if (!StartedRutine)
			{
				StartCoroutine(WaitToSpawn());
				StartedRutine = true;
			}
		}
		else
		{
			StopAllCoroutines();
			StartedRutine = false;
		}
    }

	IEnumerator WaitToSpawn()
	{
		CloudsSpawnMethod();
		yield return new WaitForSeconds(Random.Range(WaitTime[0], WaitTime[1]));
		// Starting a fresh coroutine instead of looping keeps the chain alive until
		// StopAllCoroutines in Update ends it.
		StartCoroutine(WaitToSpawn());
	}

	private void CloudsSpawnMethod()
	{
		// Integer Random.Range excludes the maximum, so 0..119 splits into four bands of 30. Each
		// of Clouds[0] to Clouds[3] gets a one-in-four chance; for example, 75 picks Clouds[2].
		int GenerateTemp = Random.Range(0, 120);
		if (GenerateTemp < 30)
		{
			CloudRandomizerMethod(Clouds[0]);
			ObjectPool.Spawn<Component>(Clouds[0], new Vector3(this.transform.position.x, Random.Range(SpawnY[0], SpawnY[1]), -5f));
		}
		else if (GenerateTemp >= 30 && GenerateTemp < 60)
		{
			CloudRandomizerMethod(Clouds[1]);
			ObjectPool.Spawn<Component>(Clouds[1], new Vector3(this.transform.position.x, Random.Range(SpawnY[0], SpawnY[1]), -5f));
		}
		else if (GenerateTemp >= 60 && GenerateTemp < 90)
		{
			CloudRandomizerMethod(Clouds[2]);
			ObjectPool.Spawn<Component>(Clouds[2], new Vector3(this.transform.position.x, Random.Range(SpawnY[0], SpawnY[1]), -5f));
		}
		else if (GenerateTemp >= 90)
		{
			CloudRandomizerMethod(Clouds[3]);
			ObjectPool.Spawn<Component>(Clouds[3], new Vector3(this.transform.position.x, Random.Range(SpawnY[0], SpawnY[1]), -5f));
		}
	}

	private Component CloudRandomizerMethod(Component CloudFab)
	{
		tk2dSprite CloudSpriteComp = CloudFab.GetComponent<tk2dSprite>();
		CloudMoveScript CoundMoveComp = CloudFab.GetComponent<CloudMoveScript>();

		CloudFab.transform.localScale = new Vector3(Random.Range(CloudsSizesX[0], CloudsSizesX[1]), Random.Range(CloudsSizesY[0], CloudsSizesY[1]), 1f);
		int flipiBit = Random.Range(0, 200);
		int flipiBit2 = Random.Range(0, 200);

		if (flipiBit < 100)
		{
			if (!CloudSpriteComp.FlipX)
			{
				CloudSpriteComp.FlipX = true;
			}
		}
		else
		{
			if (CloudSpriteComp.FlipX)
			{
				CloudSpriteComp.FlipX = false;
			}
		}

		if (flipiBit2 < 100)
		{
			if (!CloudSpriteComp.FlipY)
			{
				CloudSpriteComp.FlipY = true;
			}
		}
		else
		{
			if (CloudSpriteComp.FlipY)
			{
				CloudSpriteComp.FlipY = false;
			}
		}

		CloudSpriteComp.color = new Color(255f, 255f, 255f, Random.Range(CloudOppacities[0], CloudOppacities[1]));

		CoundMoveComp.Speed = Random.Range(CloudsSpeeds[0], CloudsSpeeds[1]);
		CoundMoveComp.TargetX = CloudsTargetX;

		return CloudFab;
	}
}
