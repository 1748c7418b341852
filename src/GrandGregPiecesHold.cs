using UnityEngine;

// Thiss hold the references to all the pieces of Grand Greg to make them move and act as one

[System.Serializable]
public class GrandGregPiecesHold {
	/// <summary>
	/// Each GameObject field is paired with its script field so a piece can be moved and driven
	/// through one entry.
	/// </summary>
	public GameObject GregHeadObj;
	public  GranGregHead GregHeadScr;
	public  GameObject GregTorsoObj;
	public  GranGregTorso GregTorsoScr;
	public  GameObject GregLeftArmObj;
	public  GranGregArm GregLeftArmScr;
	public  GameObject GregRightArmObj;
	public  GranGregArm GregRightArmScr;
	public  GameObject GregLeftLegObj;
	public  GranGregLeg GregLeftLegScr;
	public  GameObject GregRightLegObj;
	public  GranGregLeg GregRightLegScr;
	public  GameObject GregLanceObj;
	public  GranGregLance GregLanceScr;
}
