/*
 * Moves a pooled cloud sideways each frame at Speed units per second, using local-space Translate,
 * and returns it to ObjectPool once its world x passes TargetX in its travel direction.
 */
using UnityEngine;



public class CloudMoveScript : MonoBehaviour
{
	public enum Directions {Left, Right};
	public float TargetX;
	public float Speed;
	public Directions Direction;

    void Update()
    {
		switch (Direction)
		{
			case Directions.Left:
				transform.Translate(Vector3.left * Speed * Time.deltaTime);
				if (transform.position.x < TargetX)
				{
					ObjectPool.Recycle<CloudMoveScript>(this);
				}
				break;
			case Directions.Right:
				transform.Translate(Vector3.right * Speed * Time.deltaTime);
				if (transform.position.x > TargetX)
				{
					ObjectPool.Recycle<CloudMoveScript>(this);
				}
				break;
		}
    }
}
