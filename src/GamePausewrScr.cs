/*
 * Sets Time.timeScale each frame while Acting. It uses StandarTime when the movement script is off
 * and FrezzeTime while the pause menu or inventory is open. Otherwise it uses StandarTime, except
 * while Fighting, when the scale is left unchanged.
 */
using UnityEngine;

public class GamePausewrScr : MonoBehaviour 
{
	public bool Acting;
	public float StandarTime, FrezzeTime;
	Explore_Movement Explorer;
	PauseMenuScript PauseScr;
	PlayerInventory InventyScr;
    public string[] ExceptionScenes;
	// Use this for initialization
	void Start () {

		Acting = true;
		Explorer = GetComponent<Explore_Movement>();
		PauseScr = GetComponent<PauseMenuScript>();
		InventyScr = GetComponent<PlayerInventory>();
	}

	void Update () 
	{

		if(Acting)
		{
			if(!Explorer.enabled)
			{
				MakeTimeCheckM(StandarTime);
			}
			else if((PauseScr.enabled) || (InventyScr.DisplayInventory))
			{
				MakeTimeCheckM(FrezzeTime);
			}
			else
			{
				if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
				{
					MakeTimeCheckM(StandarTime);
				}
			}
		}

	}

	public void RestoreTimeM()
	{
		MakeTimeCheckM(StandarTime);
	}
	void MakeTimeCheckM(float Mkert)
	{
		// Writes only when the value differs.
		if(Time.timeScale != Mkert)
		{
			Time.timeScale = Mkert;
		}
	}
}
