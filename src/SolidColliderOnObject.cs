/*
 * Keeps this object's BoxCollider, and the optional OtherObjt, in step with whether a target
 * object is active. Update searches for the target by TargetName until it is found. After that it
 * turns the collider off or on, and it toggles OtherObjt only on the frame the collider state
 * flips.
 */
using UnityEngine;

public class SolidColliderOnObject : MonoBehaviour 
{
	public GameObject TargetObject;
	public string TargetName;
	public bool Found;
	public GameObject OtherObjt;

	void Update()
	{
		if (TargetObject == null)
		{
			TargetObject = GameObject.Find(TargetName);
			if (TargetObject == null)
			{
				TargetObject = FindIncludingInactive(TargetName);
			}
		}
		else
		{
			if (!TargetObject.activeInHierarchy)
			{
				if (GetComponent<BoxCollider>().enabled)
				{
					if (OtherObjt !=null && OtherObjt.activeInHierarchy)
					{
						OtherObjt.SetActive(false);
					}
					GetComponent<BoxCollider>().enabled = false;
				}
			}
			else
			{
				if (!GetComponent<BoxCollider>().enabled)
				{
					if (OtherObjt !=null && !OtherObjt.activeInHierarchy)
					{
						OtherObjt.SetActive(true);
					}
					GetComponent<BoxCollider>().enabled = true;
				}
			}
		}
	}

	private GameObject FindIncludingInactive(string objName)
	{
		foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
		{
			if (go.name == objName && go.scene.IsValid())
			{
				return go;
			}
		}
		return null;
	}
}
