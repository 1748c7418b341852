/*
 * A one-shot impact. Each time it is taken from the pool, it damages the player if the player is
 * within ExplRadius, spawns its particle effect and every FireShockwaves entry at the impact
 * point, and recycles itself in the same call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GregStopImpactFabScr : MonoBehaviour {
  
  private GameObject PlayerS;

  public int Damager;
  public float ExplRadius;
  public float ExplForce;
  private bool Created;

  public Component ParticlerFab;
  public Component[] FireShockwaves;

  private void OnEnable () {
    if (!Created) {
      ObjectPool.CreatePool <Component>(ParticlerFab);
      for (int a = 0; a < FireShockwaves.Length; a ++) {
        ObjectPool.CreatePool <Component>(FireShockwaves[a]);
      }
      PlayerS = Trackingtong.PlayerFindingMethod3();
      Created = true;
    }

    // The impact point keeps this object's x and y but takes the player's z, so both the overlap
    // test and the spawns sit at the player's depth.
    Vector3 Spawner = new Vector3 (transform.position.x, transform.position.y, PlayerS.transform.position.z);

    Collider[] CollPeople = Physics.OverlapSphere(Spawner, ExplRadius);

    if (CollPeople.Length > 0) {
      for (int a = 0; a < CollPeople.Length; a ++) {
        if (CollPeople[a].gameObject != null && CollPeople[a].gameObject == PlayerS) {
          Trackingtong.PlayerDamageAndExplosionToss(Spawner, PlayerS, Damager, ExplForce, ExplRadius);
          // Stops after the first match, so a player with several colliders is hurt only once.
          break;
        }
      }
    }

    ObjectPool.Spawn <Component>(ParticlerFab, Spawner);
    for (int a = 0; a < FireShockwaves.Length; a ++) {
      ObjectPool.Spawn <Component>(FireShockwaves[a], Spawner);
    }

    ObjectPool.Recycle<Transform>(transform);
  }
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
