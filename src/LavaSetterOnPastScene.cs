/*
 * Restores the lava level from the scene name stored under the PlayerPrefs key "PastScene". The
 * first of three configured names that matches supplies a level index, a grounded flag and an
 * offset to MakeSalsaAtLevel; no match leaves the scene as built. The component disables itself at
 * the end of Awake, so this runs only once.
 */
using UnityEngine;

public class LavaSetterOnPastScene : MonoBehaviour
{
	private void Awake()
	{
		this.Manager = base.GetComponent<LocalLavaManager>();
		this.PastSceneName = PlayerPrefs.GetString("PastScene");
		if (this.PastSceneName == this.PastSceneName1)
		{
			this.MakeSalsaAtLevel(this.PastSceneLevel1, this.PastScenePlatsGrounded1, this.OffsetFromSalsa1);
		}
		else if (this.PastSceneName == this.PastSceneName2)
		{
			this.MakeSalsaAtLevel(this.PastSceneLevel2, this.PastScenePlatsGrounded2, this.OffsetFromSalsa2);
		}
		else if (this.PastSceneName == this.PastSceneName3)
		{
			this.MakeSalsaAtLevel(this.PastSceneLevel3, this.PastScenePlatsGrounded3, this.OffsetFromSalsa3);
		}
		else
		{
			this.Setted = true;
		}
		base.enabled = false;
	}

	/// <summary>
	/// Level indexes SalsaLevels and must be in range. Floating platforms go to the level's height
	/// plus ManualOffset; grounded ones are marked Grounded and placed at twice the offset.
	/// Example: ParamValue 4 and offset 0.5 put floating platforms at 4.5 and grounded ones at 5.
	/// </summary>
	private void MakeSalsaAtLevel(int Level, bool Groundeds, float ManualOffset)
	{
		bool Istrue = true;
		this.Manager.CurrSalsaLevel = Level;
		this.Manager.LavaObject.transform.position = new Vector3(this.Manager.LavaObject.transform.position.x, this.Manager.SalsaLevels[Level].ParamValue, this.Manager.LavaObject.transform.position.z);
		foreach (GameObject Plat in this.Manager.Platforms)
		{
			LavaPlatBeahaviour PlatScr = Plat.GetComponent<LavaPlatBeahaviour>();
			if (!Groundeds)
			{
				Plat.transform.position = new Vector3(Plat.transform.position.x, this.Manager.SalsaLevels[Level].ParamValue + ManualOffset, Plat.transform.position.z);
			}
			else if (Groundeds == Istrue)
			{
				PlatScr.CurrState = LavaPlatBeahaviour.LavaPlatStates.Grounded;
				Plat.transform.position = new Vector3(Plat.transform.position.x, this.Manager.SalsaLevels[Level].ParamValue + ManualOffset * 2f, Plat.transform.position.z);
			}
		}
		this.Setted = true;
	}

	public string PastSceneName1;

	public int PastSceneLevel1;

	public bool PastScenePlatsGrounded1;

	public string PastSceneName2;

	public int PastSceneLevel2;

	public bool PastScenePlatsGrounded2;

	public string PastSceneName3;

	public int PastSceneLevel3;

	public bool PastScenePlatsGrounded3;

	private string PastSceneName;

	private bool Setted;

	public float OffsetFromSalsa1;

	public float OffsetFromSalsa2;

	public float OffsetFromSalsa3;

	private LocalLavaManager Manager;
}
