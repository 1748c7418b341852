/*
 * Sits on a drawn UI prefab (text or image) and keeps the rect it was last drawn with. DrawManagerScr
 * writes Holder each time it places the element.
 */
using UnityEngine;

public class RectHolderUI : MonoBehaviour
{
	public Rect Holder;
}
