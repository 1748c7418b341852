/*
 * Moves one shared talk icon and shows or hides it. The icon is hidden at Start. ActivateIconAtM
 * places it at a base object plus one of three offsets picked by the DialogScript size value, then
 * shows it; an offset value with no case leaves the icon where it was. The activeInHierarchy
 * checks keep SetActive from being called when nothing would change.
 */
using UnityEngine;

public class ConvTalkIconManagerScr : MonoBehaviour 
{

	public GameObject TalkIcon;

	public Vector3 SmallOffset;
	public Vector3 MediumOffset;
	public Vector3 LargeOffset;

	// Use this for initialization
	void Start () 
	{
		TalkIconDisablerM();
	}


	public void ActivateIconAtM(GameObject BaseObjt, DialogScript.TalkIconOffsets Offset)
	{
		switch(Offset)
		{
		case DialogScript.TalkIconOffsets.Small:
			TalkIcon.transform.position = BaseObjt.transform.position + SmallOffset;
			break;
		case DialogScript.TalkIconOffsets.Medium:
			TalkIcon.transform.position = BaseObjt.transform.position + MediumOffset;
			break;
		case DialogScript.TalkIconOffsets.Large:
			TalkIcon.transform.position = BaseObjt.transform.position + LargeOffset;
			break;
		}


		if(!TalkIcon.activeInHierarchy)
		{
			TalkIcon.SetActive(true);
		}
	}

	public void TalkIconDisablerM()
	{
		if(TalkIcon.activeInHierarchy)
		{
			TalkIcon.SetActive(false);
		}
	}
}
