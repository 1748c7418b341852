/*
 * Keeps a layer of pooled smoke clouds alive. Pools are created from SmokeFabs on enable. After
 * each random wait, Update spawns one cloud at a random point in the spawn box, as long as fewer
 * than MaxSmokes objects carry SearchTag. SalseroSmokeScr clouds call SpawnSmokeOnDispM when they
 * fade out, so a replacement appears at once, regardless of the timer or the cap. Each spawn's z
 * is up to OffsetFromSalsero less than BackSalserissimo's z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalseroSmokeManagerScr : MonoBehaviour {

    /// <summary>
    /// Clouds are counted by this tag, so the smoke prefabs must carry it for MaxSmokes to limit
    /// them.
    /// </summary>
    public string SearchTag = "Silver Key";
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public float MinWaitTime = 0.1f;
    public float MaxWaitTime = 0.4f;
    public int MaxSmokes;
    public Component[] SmokeFabs;
    public GameObject BackSalserissimo;
    public float MinSpawnX;
    public float MaxSpawnX;
    float MiddleX;
    public float MinSpawnY;
    public float MaxSpawnY;
    public float OffsetFromSalsero;

    float MaxTimeHolder;
    bool CreatedPools;

    void OnEnable() {

        if (!CreatedPools) {

            // MiddleX is the midpoint of the spawn range. For example, MinSpawnX -10 and MaxSpawnX
            // 10 give 0, and a cloud spawned at x 3 is sent left.
            MiddleX = (MinSpawnX + MaxSpawnX) / 2;

            for (int i = 0; i < SmokeFabs.Length; i++) {

                ObjectPool.CreatePool<Component>(SmokeFabs[i]);
            }
        }

        MaxTimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
    }

    IEnumerator WaitToSpawnSmoke() {

        yield return new WaitForSeconds(0.2f);

        if (GameObject.FindGameObjectsWithTag(SearchTag).Length < MaxSmokes) {

            Vector3 SpawnVect = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY),
            BackSalserissimo.transform.position.z - Random.Range(0, OffsetFromSalsero));

            int Selection = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);

            if (SpawnVect.x >= MiddleX) { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft; }
            else { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight; }

            ObjectPool.Spawn<Component>(SmokeFabs[Selection], SpawnVect);

            StartCoroutine(WaitToSpawnSmoke());
        }
    }
    public void SpawnSmokeOnDispM() {

        Vector3 SpawnVect = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY),
            BackSalserissimo.transform.position.z - Random.Range(0, OffsetFromSalsero));

        int Selection = 0;

        // With a single prefab, index 0 is used directly instead of calling RandomizerMethod.
        if (SmokeFabs.Length > 1) {

            Selection = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);
        }

        else { Selection = 0; }

        // Direction is written on the prefab's SalseroSmokeScr just before Spawn. Clouds spawned
        // in the right half drift left and those in the left half drift right, so each crosses
        // toward the other side.
        if (SpawnVect.x >= MiddleX) { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft; }
        else { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight; }

        ObjectPool.Spawn<Component>(SmokeFabs[Selection], SpawnVect);
    }

    // Update is called once per frame
    void Update () {

        if (Time.time > MaxTimeHolder) {

            // The timer resets only after a spawn. While the cap is reached, this check repeats
            // every frame, and a cloud appears as soon as one is recycled.
            if (GameObject.FindGameObjectsWithTag(SearchTag).Length < MaxSmokes) {

                Vector3 SpawnVect = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY),
                BackSalserissimo.transform.position.z - Random.Range(0, OffsetFromSalsero));

                int Selection = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);

                if (SpawnVect.x >= MiddleX) { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft; }
                else { SmokeFabs[Selection].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight; }

                ObjectPool.Spawn<Component>(SmokeFabs[Selection], SpawnVect);

                MaxTimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
            }
        }
    }


}
