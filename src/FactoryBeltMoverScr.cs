/*
 * Conveyor trigger that sets the player's LizaRetained flag while the player is inside it, and on
 * each stay callback slides the player along x at MoveSpeed units per second.
 */
using UnityEngine;

public class FactoryBeltMoverScr : MonoBehaviour
{
    public float MoveSpeed;
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            if (Detektor.gameObject.GetComponent<Explore_Movement>())
            {
                Detektor.gameObject.GetComponent<Explore_Movement>().LizaRetained = true;
            }
        }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            // The push applies only while the player's pivot lies within the collider's x bounds,
            // so an overlap whose pivot is past either end moves nothing.
            if (Detektor.gameObject.transform.position.x >= GetComponent<Collider>().bounds.min.x)
            {
                if (Detektor.gameObject.transform.position.x <= GetComponent<Collider>().bounds.max.x)
                {

                    // Above the belt's pivot the player moves along +x, at or below it along -x;
                    // Translate uses the player's own local axes.
                    if (Detektor.gameObject.transform.position.y > transform.position.y)
                    {
                        Detektor.gameObject.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
                    }
                    else
                    {
                        Detektor.gameObject.transform.Translate(-Vector3.right * MoveSpeed * Time.deltaTime);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            if (Detektor.gameObject.GetComponent<Explore_Movement>())
            {
                Detektor.gameObject.GetComponent<Explore_Movement>().LizaRetained = false;
            }
        }
    }
}
