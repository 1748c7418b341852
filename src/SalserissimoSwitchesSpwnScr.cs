/*
 * Builds one pool per prefab in Objects the first time the object is enabled, then spawns a
 * randomly chosen prefab at SpawnPoint at once and again every WaitTime seconds. The coroutine
 * restarts itself after each wait, so the spawning runs until its coroutines are stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalserissimoSwitchesSpwnScr : MonoBehaviour {

    public Component[] Objects;
    public float WaitTime;
    public Vector3 SpawnPoint;
    private bool CreatedPool;
    

	void OnEnable () {
		// CreatedPool keeps the pools from being built again when the object is enabled a second
		// time.
		if(!CreatedPool){
            PoolsBuilderM();
            CreatedPool = true;
        }
        SpawningM();
        StartCoroutine(WaiterM());
    }
    
     private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    IEnumerator WaiterM() {
        yield return new WaitForSeconds(WaitTime);
        SpawningM();
        StartCoroutine(WaiterM());
    }

    void SpawningM() {
     int FinalNum = 0;

     // The result indexes Objects directly, so Objects must hold at least one prefab and the
     // result must fall between 0 and Objects.Length - 1.
     FinalNum = Trackingtong.RandomizerMethod(Objects.Length, 0, Objects.Length * 1000, FinalNum);

     ObjectPool.Spawn<Component>(Objects[FinalNum], SpawnPoint);

    }

    void PoolsBuilderM() {
        foreach (Component Objt in Objects) {
            ObjectPool.CreatePool<Component>(Objt);
        }
    }
}
