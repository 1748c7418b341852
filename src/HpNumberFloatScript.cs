/*
 * Shows a floating damage number above Recipient. The TextMesh's text at Start is taken as the
 * blank value. Any other text makes the label drift upward and reset to blank after DispDisper
 * seconds. While the text is blank, the label is parked 0.2 above and 0.1 in front of Recipient.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HpNumberFloatScript : MonoBehaviour {
    public string TextCheck;
    public float DispDisper = 0.18f;
    public GameObject Recipient;
    string BlankText;
    public Component Texter;
    Vector3 InitialPos; 
    

    void Start () {
        Texter = GetComponent<TextMesh>();
        BlankText = GetComponent<TextMesh>().text;
        // A zero or negative delay falls back to the 0.18-second default.
        if (DispDisper <= 0)
        {
            DispDisper = 0.18f;
        }
    }
	
	void Update () {
        TextCheck = GetComponent<TextMesh>().text;
        if (TextCheck != BlankText) {
            StartCoroutine(FloatingNumber());
        }
        if (TextCheck == BlankText) {
            InitialPos = new Vector3(Recipient.transform.position.x, Recipient.transform.position.y + 0.2f, Recipient.transform.position.z - 0.1f);
            transform.position = InitialPos;
        }
    }

    IEnumerator FloatingNumber() {
        // Each coroutine moves the label once, before its wait. Update starts one every frame the
        // text differs from blank, and that produces the drift.
        string ShownText = GetComponent<TextMesh>().text;
        transform.Translate(Vector2.up * Time.deltaTime * 0.035f);
        yield return new WaitForSeconds(DispDisper);
        if (GetComponent<TextMesh>().text == ShownText) {
            GetComponent<TextMesh>().text = BlankText;
        }
    }
}
