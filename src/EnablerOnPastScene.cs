/*
 * Reads the saved "PastScene" preference once in Awake and compares it with CompareSceneName to
 * decide whether this object stays active.
 */
using UnityEngine;
public class EnablerOnPastScene : MonoBehaviour
{
	private void Awake()
	{
		string @string = PlayerPrefs.GetString("PastScene");
		EnablerOnPastScene.Enablers enabler = this.EnablerON;
		// EnableIfMatch keeps the object only on a match, and DisableIfMatch only on a mismatch. A
		// kept object just has this component disabled, and DoNothing returns early with the
		// component left enabled.
		if (enabler != EnablerOnPastScene.Enablers.EnableIfMatch)
		{
			if (enabler != EnablerOnPastScene.Enablers.DisableIfMatch)
			{
				return;
			}
			if (@string == this.CompareSceneName)
			{
				base.gameObject.SetActive(false);
				return;
			}
			base.enabled = false;
		}
		else
		{
			if (@string == this.CompareSceneName)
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
