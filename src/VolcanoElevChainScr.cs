/*
 * Moves a chain segment along with the inner elevator. Each frame it reads the manager's
 * MoveState: a GoUp chain moves down while ascending and up while descending, and a GoDown chain
 * does the reverse. In any other state the chain stays put.
 */
using UnityEngine;

public class VolcanoElevChainScr : MonoBehaviour
{
    public enum Directions
    {
        GoUp,
        GoDown
    }

    public VolcanoInsideElevManager Manager;
    float Speed;

    public Directions Direction;

    // Start is called before the first frame update
    void Start()
    {
        // Speed is read once from Manager.Vals[0], so later changes are not picked up, and Manager
        // must be assigned before Start.
        Speed = Manager.Vals[0].ParamValue;
    }

    // Update is called once per frame
    void Update()
    {
        switch(Direction)
        {
            case Directions.GoUp:

                if(Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending)
                {
                    // Translate uses the chain's local axes, so a rotated chain moves along its
                    // own down.
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }
                else if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Descending)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }

                break;

            case Directions.GoDown:

                if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }
                else if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Descending)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }

                break;
        }
    }
}
