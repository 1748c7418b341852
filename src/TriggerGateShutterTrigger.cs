/*
 * When the player enters this trigger, it starts a gate moving and then disables its own collider
 * so it fires only once. Each coroutine sets the gate's Rising or Falling flag for a fixed time,
 * which TriggerGatesScript turns into motion. It then clears the flag and syncs PrePos so the
 * gate's audio stops. Descending also plays a sound at Gater and spawns dust.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerGateShutterTrigger : MonoBehaviour
{
    public TriggerGatesScript Gate;
    public GameObject Gater;
    public bool Shuts, Opens;
    public float DescendTime, AscendTime;
    public AudioClip ShuttingBoom;

    public IEnumerator AscendingGate()
    {
        Gate.Rising = true;
        yield return new WaitForSeconds(AscendTime);
        Gate.Rising = false;
        // Makes PrePos equal CurPos, which is the condition TriggerGatesScript.Update uses to stop
        // its audio.
        Gate.PrePos = Gate.CurPos;
    }

    public IEnumerator DescendingGate()
    {
        Gate.Falling = true;
        yield return new WaitForSeconds(DescendTime);
        Gate.Falling = false;
        Gate.PrePos = Gate.CurPos;
        AudioSource.PlayClipAtPoint(ShuttingBoom, Gater.transform.position);
        Gate.DustItM();
    }

    private void OnTriggerEnter(Collider Igger)
    {
        if (Igger.gameObject.tag == "Player")
        {
            if (Shuts)
            {
                StartCoroutine(DescendingGate());
            }
            // If both flags are set, both coroutines run, and the up and down moves cancel while
            // they overlap.
            if (Opens)
            {
                StartCoroutine(AscendingGate());
            }
            // The coroutines keep running after this, because they belong to this component, not
            // to the collider.
            GetComponent<Collider>().enabled = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
