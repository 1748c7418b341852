/*
 * Every frame, recentres this RectTransform on its parent's origin and sizes it to the screen's
 * pixel dimensions.
 */
using UnityEngine;

public class KeyBgScr : MonoBehaviour
{
    private RectTransform Former;

    void Start()
    {
        Former = this.GetComponent<RectTransform>();
    }

    void Update()
    {
        Former.localPosition = Vector3.zero;
        Former.sizeDelta = new Vector2(Screen.width, Screen.height);
    }
}
