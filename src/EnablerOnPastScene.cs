/*
 * Reads the saved "PastScene" preference once in Awake and compares it with CompareSceneName to
 * decide whether this object stays active.
 */
using UnityEngine;
public class EnablerOnPastScene : MonoBehaviour
{
	private void Awake()
	{
		string PastScene = PlayerPrefs.GetString("PastScene");
		EnablerOnPastScene.Enablers Mode = this.EnablerON;
		// EnableIfMatch keeps the object only on a match, and DisableIfMatch only on a mismatch. A
		// kept object just has this component disabled, and DoNothing returns early with the
		// component left enabled.
		if (Mode != EnablerOnPastScene.Enablers.EnableIfMatch)
		{
			if (Mode != EnablerOnPastScene.Enablers.DisableIfMatch)
			{
				return;
			}
			if (PastScene == this.CompareSceneName)
			{
				base.gameObject.SetActive(false);
				return;
			}
			base.enabled = false;
		}
		else
		{
			if (PastScene == this.CompareSceneName)
			{
				base.enabled = false;
				return;
			}
			base.gameObject.SetActive(false);
		}
	}

	public string CompareSceneName;

	public EnablerOnPastScene.Enablers EnablerON;

	public enum Enablers
	{
		EnableIfMatch,
		DisableIfMatch,
		DoNothing
	}
}
