/*
 * Registers a pool for MoverFab on Start, then spawns pooled copies at given positions.
 */
using UnityEngine;

public class HandyChasePartsHolder : MonoBehaviour 
{
	public Component MoverFab;

	// Use this for initialization
	void Start () 
	{
		ObjectPool.CreatePool<Component>(MoverFab);
    } 

	public void SpawnThemAtM(Vector3 Pooser)
	{
		ObjectPool.Spawn<Component>(MoverFab, Pooser);
	}
}
