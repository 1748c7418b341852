/*
 * Applies a sorting layer and sorting order to this object's renderer once at Start, then disables
 * the component; the renderer keeps the values.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MeshRenderOrderSetter : MonoBehaviour {
	public LayerMask SortingMask;
	public int SortingOrder;

	void Start()
	{
		GetComponent<Renderer>().sortingLayerID = SortingLayer.GetLayerValueFromID(SortingMask.value);
		GetComponent<Renderer>().sortingOrder = SortingOrder;
		this.enabled = false;
	}
}
