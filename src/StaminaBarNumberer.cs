using UnityEngine;

public class StaminaBarNumberer : MonoBehaviour
{
    public Explore_Movement Explorer;
    private int Value;
    private TextMesh Texter;
    // Start is called before the first frame update
    void Start()
    {
        Texter = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        // Shows stamina rounded down, so 4.9 reads as 4; the text is only written when the string
        // differs.
        if (Texter.text != Mathf.FloorToInt(Explorer.CurrStamina).ToString())
        {
            Texter.text = Mathf.FloorToInt(Explorer.CurrStamina).ToString();
        }
    }
}
