/*
 * Shows damage numbers on a child text mesh that sits beside the boss head. The blank text read at
 * start counts as the resting state. When other text appears, the number drifts upward and is
 * cleared after DispDisper seconds. While blank, it is moved back to its anchor beside Recipient.
 */
using System.Collections;
using UnityEngine;

public class PuzzleHeadNumbersFloat : MonoBehaviour
{
    private PuzzleHeadFightScr HeadScr;
    public string TextCheck;
    public GameObject Recipient;
    string BlankText;
    Vector3 InitialPos;
    public Component Texter;
    public float DispDisper = 0.18f;
    int NumberStamp;
    string LastText;
    IEnumerator FloatingNumber()
    {
        // Moves the text up once when the coroutine starts, then waits and restores the blank
        // text unless a newer number has been shown since. A new coroutine is started on every
        // frame the text differs from blank.
        int stamp = NumberStamp;
        transform.Translate(Vector2.up * Time.deltaTime * 0.035f);
        yield return new WaitForSeconds(DispDisper);
        if (stamp == NumberStamp)
        {
            GetComponent<TextMesh>().text = BlankText;
        }
    }

    void Start()
    {
        HeadScr = GetComponentInParent<PuzzleHeadFightScr>();
        Texter = GetComponent<TextMesh>();
        BlankText = GetComponent<TextMesh>().text;
        // A delay of zero or less falls back to 0.18 seconds.
        if (DispDisper <= 0)
        {
            DispDisper = 0.18f;
        }
    }
    void Update()
    {
        TextCheck = GetComponent<TextMesh>().text;
        if (TextCheck != LastText)
        {
            NumberStamp++;
            LastText = TextCheck;
        }
        if (TextCheck != BlankText)
        {
            StartCoroutine(FloatingNumber());
        }

        if (TextCheck == BlankText)
        {
            // Only the two side facings set a new anchor. For any other facing, InitialPos keeps
            // its last value, which is zero before a side facing has been seen.
            switch (HeadScr.FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    InitialPos = new Vector3(Recipient.transform.position.x - 0.8f, 
                        Recipient.transform.position.y + 0.5f, Recipient.transform.position.z);
                    break;
                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    InitialPos = new Vector3(Recipient.transform.position.x + 0.8f,
                        Recipient.transform.position.y + 0.5f, Recipient.transform.position.z);
                    break;
            }
            transform.position = InitialPos;
        }

    }
}
