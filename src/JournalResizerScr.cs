/*
 * Size keeper of a journal object. ObjtType tells the journal what it is: a Map (which carries an
 * icon legend) or a Menu (paged with the stick as well as the shoulder buttons). The scale the
 * object has when enabled is its zoomed-out size; MakeAutoZoomOutM, called when the journal jumps
 * to another page, brings the object back to it.
 */
using UnityEngine;

public class JournalResizerScr : MonoBehaviour
{
	public enum ObjectTypes
	{
		Map,
		Menu
	}
	public ObjectTypes ObjtType;

	private Vector3 ZoomedOutScale;

	void OnEnable()
	{
		ZoomedOutScale = transform.localScale;
	}

	public void MakeAutoZoomOutM()
	{
		transform.localScale = ZoomedOutScale;
	}
}
