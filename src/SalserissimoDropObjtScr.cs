/*
 * Drives a pickup that swings on a pivot, falls and may settle on a platform. Update dispatches on
 * CurrState: Hanging rotates the pickup around RottAnchor in a direction that a pair of coroutines
 * flips, Falling returns it to the pool below a height limit, and Fell keeps it level with the
 * platform recorded when a potion touched a floor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalserissimoDropObjtScr : MonoBehaviour
{

    [SerializeField] GameObject RottAnchor;
    bool Lefter;

    [SerializeField] float Timer;
    [SerializeField] float RottSpeed;

    public bool Cauldroner;

    public enum Objects { RedHotChilli, TearChilli, ZeusChilli, GhastlyChilli, CrownChilli, NoseChilli, Bomb, Potion};
    [SerializeField]Objects ObjectType;

    public enum DropperStates { Hanging, Falling, Fell};
    public DropperStates CurrState;
    GameObject platObjt;

    private void OnEnable()
    {
        // Pooled objects keep their last rotation, so each enable resets it, and an object named
        // "Bomb" starts tilted 45 degrees.
        if (transform.name == "Bomb") 
        {
            transform.rotation = Quaternion.Euler(0, 0, 45);
        }
        else
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);

        }

        // Starting with half a period centres the swing on the start pose: with Timer 2 and
        // RottSpeed 30, it turns 30 degrees one way, then 60 back, reaching plus and minus 30 each
        // time.
        StartCoroutine(FirstWaitet());
    }

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.tag =="Floor")
        { 
            if (ObjectType == Objects.Potion)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Only potions react to a floor: their motion is zeroed and their position and
                // rotation frozen, so they rest where they landed.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionZ;
                transform.rotation = Quaternion.Euler(Vector3.zero);

                // A lava platform is remembered, and a later floor contact without one snaps the
                // potion to 0.12 above the remembered platform.
                if (Detektor.gameObject.GetComponent<LavaPlatBeahaviour>())
                {
                    platObjt = Detektor.gameObject;
                }
                else if (platObjt != null)
                {
                    transform.position = new Vector3(transform.position.x, platObjt.transform.position.y + 0.12f, transform.position.z);
                }

                CurrState = DropperStates.Fell;
            }
          
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();

    }


    void UberM()
    {
        switch(CurrState)
        {
            case DropperStates.Hanging:
                HangingM();
                break;

            case DropperStates.Falling:
                FallingM();
                break;

            case DropperStates.Fell:
                FellM();
                break;
        }
    }

    void FellM()
    {
        if (platObjt != null)
        {
            // Follows the platform's height every frame at 0.172 above it, keeping x unchanged.
            transform.position = new Vector3(transform.position.x, platObjt.transform.position.y +0.172f, transform.position.z);
        }

    }
    void FallingM()
    {
        if (!Cauldroner)
        {
            // The object returns to the pool below y 1, or below y -6 for the Cauldroner variant.
            if (transform.position.y < 1f)
            {
                
                ObjectPool.Recycle<Transform>(transform);


            }
        }
        else if (Cauldroner)
            if (transform.position.y < -6f)
        {
            
            ObjectPool.Recycle<Transform>(transform);
        }



    }
    void HangingM()
    {
        if(Lefter)
        { 
            transform.RotateAround(RottAnchor.transform.position, Vector3.forward, RottSpeed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(RottAnchor.transform.position, Vector3.forward, -RottSpeed * Time.deltaTime);
        }
    }

    IEnumerator FirstWaitet()
    {
        yield return new WaitForSeconds(Timer/2);
        Lefter = !Lefter;
        StartCoroutine(NormalWaiter());
    }

    IEnumerator NormalWaiter()
    {
        yield return new WaitForSeconds(Timer);
        // Flips the direction every Timer seconds for as long as the object stays enabled.
        Lefter = !Lefter;

        StartCoroutine(NormalWaiter());
    }
}
