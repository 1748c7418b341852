using UnityEngine;

public class EnemyNoRespawn : MonoBehaviour {
	
	public string EnemySpawnPref;
	
	//This tells apart the differences in the behaviors for different bosses:
	public enum Modest{AllInOne, JustDeactivates}; public Modest Modesting;

	// Use this for initialization
	void Start () 
	{
		//Here I control both the enemies just deactivation and their recycling if their pref is not set to the respawn.
		if(Modesting == Modest.AllInOne)
		{
			// GetInt returns 0 for a missing key, so the enemy is recycled unless its pref has
			// been set to something else.
			if(PlayerPrefs.GetInt(EnemySpawnPref) == 0)
			{
				ObjectPool.Recycle(this);
			}
		}
		else if(Modesting == Modest.JustDeactivates)
		{
			if(PlayerPrefs.GetInt(EnemySpawnPref) == 0)
			{
				ObjectPool.Recycle(this);
			}
		}
	
	}
	
	//This one just sets up if the enemy is killed in the fight, then it should not respawn:
	void Update()
	{
		// Only AllInOne enemies save their defeat; a JustDeactivates enemy has to have its pref
		// cleared somewhere else.
		if(Modesting == Modest.AllInOne)
		{
			if(GetComponent<DeadEnemyScript>().enabled)
			{
				PlayerPrefs.SetInt(EnemySpawnPref, 0);
			}
		}
	}
}
