/*
 * Each time the object is enabled, stops every AudioSource on it and clears its clip and looping.
 */
using UnityEngine;

public class SourcesCleanerOnEnable : MonoBehaviour 
{
	void OnEnable()
	{
		AudioSource[] ASHolder = GetComponents<AudioSource>();
		if (ASHolder.Length > 0)
		{
			foreach (AudioSource HolderAS in ASHolder)
			{
				if (HolderAS != null)
				{
					HolderAS.Stop();
					HolderAS.clip = null;
					HolderAS.loop = false;
				}
			}
		}
	}
}
