/*
 * Makes a neon sign flicker forever. A coroutine shows the on sprite, enables the light object and
 * plays a random click, waits a random on-time, then does the reverse and waits a random off-time.
 * Start caches the sprite component the coroutine needs and launches the first cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EvilStoreNeonLightScript : MonoBehaviour
{
    tk2dSprite Spritter;
    public string OffSprite;
    public string OnSprite;
    public float MinOnTime;
    public float MaxOnTime;
    public float MinOffTime;
    public float MaxOffTime;
    public GameObject NeonLight;
    public AudioClip[] ClickSounds;

    IEnumerator LightWaiter()
    {
        // The sprite swap and click happen only when the sprite actually differs, so no click
        // plays if the wanted sprite is already showing.
        if (Spritter.CurrentSprite.name != OnSprite)
        {
            Spritter.SetSprite(OnSprite);
            // Random.Range with int arguments excludes the upper bound, so any index is valid, but
            // ClickSounds must not be empty.
            GetComponent<AudioSource>().PlayOneShot(ClickSounds[Random.Range(0, ClickSounds.Length)]);
        }
        if (!NeonLight.activeInHierarchy)
        {
            NeonLight.SetActive(true);
        }
        yield return new WaitForSeconds(Random.Range(MinOnTime, MaxOnTime));
        if (Spritter.CurrentSprite.name != OffSprite)
        {
            Spritter.SetSprite(OffSprite);
            GetComponent<AudioSource>().PlayOneShot(ClickSounds[Random.Range(0, ClickSounds.Length)]);
        }
        if (NeonLight.activeInHierarchy)
        {
            NeonLight.SetActive(false);
        }
        yield return new WaitForSeconds(Random.Range(MinOffTime, MaxOffTime));
        // Each cycle launches a fresh coroutine and lets this one end, so the on/off loop keeps
        // running while the object is active.
        StartCoroutine(LightWaiter());
    }
    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        StartCoroutine(LightWaiter());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
