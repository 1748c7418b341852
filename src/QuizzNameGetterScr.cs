/*
 * Shows the stored file name of the current save slot in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuizzNameGetterScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
	}
}
