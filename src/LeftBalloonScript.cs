/*
 * Shows a random speech balloon sprite for the linked enemy for half a second each time the object
 * is enabled. It picks from MasoBalloons when the enemy's EnemyHealthPointsScript is marked
 * Masochist and from NormalBalloons otherwise.
 */
using UnityEngine;
using System.Collections;

public class LeftBalloonScript : MonoBehaviour {
    
    public GameObject Enemy;
    IEnumerator Dissapear () {
        yield return new WaitForSeconds (0.5f);
        gameObject.SetActive (false);
    }
    int Selector;
    public string[] NormalBalloons;
    public string[] MasoBalloons;
    void OnEnable(){
        StartCoroutine (Dissapear ());
        if (!Enemy.GetComponent<EnemyHealthPointsScript> ().Masochist) {
            // Random.Range with ints excludes its upper bound, so Selector is always a valid
            // index; the chosen array must hold at least one name.
            Selector = Random.Range (0, NormalBalloons.Length);
        }
        if (Enemy.GetComponent<EnemyHealthPointsScript> ().Masochist) {
            Selector = Random.Range (0, MasoBalloons.Length);

        }
        if (!Enemy.GetComponent<EnemyHealthPointsScript> ().Masochist) {
            GetComponent<tk2dSprite> ().SetSprite (NormalBalloons [Selector]);
        }
        if (Enemy.GetComponent<EnemyHealthPointsScript> ().Masochist) {
            GetComponent<tk2dSprite> ().SetSprite (MasoBalloons [Selector]);

        }
    }


}
