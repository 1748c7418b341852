/*
 * Makes a Light flicker forever with two coroutines that start each other. Ontimer waits a random
 * on-time, then turns off the bulb, the optional secondary light and the Filter, and plays a
 * random sound. OffTimer waits a random off-time, restores the saved intensities and the Filter,
 * plays a sound, then restarts Ontimer.
 */
using System.Collections;
using UnityEngine;

public class TitilingLightScript : MonoBehaviour
{
   public float OnMinTime;
   public float OnMaxTime;

   public float OffMinTime;
   public float OffMaxTime;

   Light Bulb;

   public float Intensity;

   public GameObject Filter;

   public AudioClip[] FlickeringSounds;

   //SECONDARY
   public Light SecondaryLight;
   public float SecondaryLightIntensity;


    // Start is called before the first frame update
    void Start()
    {
        // The script needs a Light on the same object, or the first timer step will fail.
        Bulb = GetComponent<Light>();

        // Only a positive starting intensity replaces the inspector value, so a bulb that starts
        // at 0 lights to the Intensity field.
        if (Bulb.intensity > 0)
        {
            Intensity = Bulb.intensity;
        }

        if (SecondaryLight != null)
        {
            if (SecondaryLight.intensity > 0)
            {
                SecondaryLightIntensity = SecondaryLight.intensity;
            }
        }

        StartCoroutine(Ontimer());   
    }


    private IEnumerator Ontimer()
    {
        // The float overload of Random.Range includes both ends, so equal min and max give a
        // steady period.
        yield return new WaitForSeconds(Random.Range(OnMinTime, OnMaxTime));

        Bulb.intensity = 0;

        if(Filter != null)
        {
            Filter.SetActive(false);
        }

        if (SecondaryLight != null)
        {
            SecondaryLight.intensity = 0;   
        }

        if (GetComponent<AudioSource>() != null)
        {
            // With an AudioSource present, FlickeringSounds must be non-empty, because the int
            // Random.Range picks an index from 0 to Length-1.
            GetComponent<AudioSource>().PlayOneShot(FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
        }

        // Exactly one timer is pending at a time, because each coroutine starts the other only
        // after its own wait.
        StartCoroutine(OffTimer());
    }

    private IEnumerator OffTimer()
    {
        yield return new WaitForSeconds(Random.Range(OffMinTime, OffMaxTime));

        Bulb.intensity = Intensity;

        if (Filter != null)
        {
            Filter.SetActive(true);
        }

        if (SecondaryLight != null)
        {
            SecondaryLight.intensity = SecondaryLightIntensity;
        }

        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().PlayOneShot(FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
        }

        StartCoroutine(Ontimer());
    }




    void Update()
    {
        
    }
}
