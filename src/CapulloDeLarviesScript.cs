/*
 * A cocoon that, on the player's first trigger contact, may spawn one pooled larva, play its
 * opening animation and sound, and record the opening in PlayerPrefs. Start rolls the spawn chance
 * and builds the larva pool. A cocoon whose pref already holds the stored value has its collider
 * disabled, so it never triggers again.
 */
using tk2dRuntime.TileMap;
using UnityEngine;

public class CapulloDeLarviesScript : MonoBehaviour
{
    private bool Spawns;
    public int SpawnChance;

    public Component Larvie;
    private bool Spawned;

    public AudioClip OpeningSound;

    public PrefsBuilderScript CoccoonPref;

    private void OnTriggerEnter(Collider Detector)
    {
        // Spawned limits this to one opening per load, and Spawns comes from the roll in Start.
        if (Detector.gameObject.tag == "Player" && Spawns && Spawned == false)
        {
            // The larva is placed just below the cocoon, at the player's depth.
            ObjectPool.Spawn(Larvie, new Vector3(transform.position.x, transform.position.y - .18f, Detector.gameObject.transform.position.z));
            PlayerPrefs.SetInt(CoccoonPref.PrefName, CoccoonPref.PrefValue);
            GetComponent<tk2dSpriteAnimator>().Play("CapulloLarvies");
            
            GetComponent<AudioSource>().PlayOneShot(OpeningSound);
            Spawned = true;
        }
    }


    void Start()
    {
        // With an empty pref name, the saved state is skipped and only the roll below runs.
        if(CoccoonPref.PrefName!= "")
        {
            if(PlayerPrefs.GetInt(CoccoonPref.PrefName) == CoccoonPref.PrefValue)
            {
                GetComponent<Collider>().enabled = false;
                return;
            }
            else
            {
                Spawned = false;
                // Random.Range(0, 100) returns 0 to 99, so a SpawnChance of 30 passes on 31 of 100
                // rolls, a SpawnChance of 99 or more always spawns, and a negative value never
                // does.
                if (Random.Range(0, 100) <= SpawnChance)
                {
                    Spawns = true;
                }
                else
                {
                    Spawns = false;
                }
                ObjectPool.CreatePool(Larvie);
                return;
            }
                
        }
        Spawned = false;
        if (Random.Range(0, 100) <= SpawnChance)
        {
            Spawns = true;
        }
        else
        {
            Spawns = false;
        }

        ObjectPool.CreatePool(Larvie);

    }

    void Update()
    {
        
    }
}
