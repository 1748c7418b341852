using UnityEngine;

public class EnemyOnLowHealth : MonoBehaviour 
{
	//this is the variable to track the enemy's status and change accordingly if the condition is met:
	public EnemyHealthPointsScript MeasureEnemy;
	
	//This one is the measure value to switch the state into a mode where he just waits for the player to jump to combat with him:
	public int HealthMin;
	
	public GameObject EnemyOnStandBy;
	
	void Update()
	{
		//Once the enemy's health drops to the minimum, the stand-by object is activated and this script stops.
		if(MeasureEnemy.AccesHp <= HealthMin)
		{
			EnemyOnStandBy.SetActive(true);
			this.enabled = false;
		}
	}
}
