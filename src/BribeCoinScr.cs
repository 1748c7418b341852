/*
 * Animates a pooled bribe coin. Each time it is enabled while the player touches an enemy, it
 * appears beside the player, is flung upward toward the enemy's side and grows from nothing. After
 * a random lifetime it pays one coin into the enemy's EnemyBribeScr and returns to the pool.
 * Values works as numbered slots: 0 end of life, 1 end of growth, 2 start of growth, 3 current
 * time, 4–5 lifetime range, 6–7 growth range, 8–9 size range, 10–11 force range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BribeCoinScr : MonoBehaviour {
    public List< FloatsBuilder > Values = new List< FloatsBuilder >();
    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    BribeGuiManagerScr PlayerBribeScr;
    public Vector3 OffsetFromPlayer; 
    Vector3 TargetSize;
    public AudioClip Bleep;
    public Staters CurrState;
    public enum Staters {
        Starting,
        Floating
    }
    
    void Awake() {
    }

    /// <summary>
    /// Runs on every spawn from the pool, so timers, scale and velocity are reset here. The
    /// player's components are looked up only once and cached.
    /// </summary>
    void OnEnable() {
        CurrState = Staters.Starting;
        GetComponent< Rigidbody >().velocity = Vector3.zero;
        if (Explorer == null) {
            if (Trackingtong.PlayerFindingMethod3() != null) {
                PlayerBribeScr = Trackingtong.PlayerFindingMethod3().GetComponent< BribeGuiManagerScr >();
                Explorer = Trackingtong.PlayerFindingMethod3().GetComponent< Explore_Movement >();
            }
        }
        if (Explorer.TouchedEnemy != null) {
            Values[3].ParamValue = Time.time;
            // Example: enabled at 5.0 s with slots 4 and 5 holding 1 and 2, the coin is removed
            // between 6.0 and 7.0 s.
            Values[0].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            Values[2].ParamValue = Values[3].ParamValue;
            Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            transform.localScale = Vector3.zero;
            float Sixer = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            TargetSize = new Vector3(Sixer, Sixer, Sixer);
            bool Leftier = false;
            if (Explorer.EnemyLeft) {
                Leftier = true;
            }
            // Offset x and push x are mirrored when the enemy is on the left so the coin flies
            // toward it. The two force components use separate random draws.
            transform.position = Explorer.gameObject.transform.position + new Vector3(OffsetFromPlayer.x * ((Leftier) ? -1 : 1), OffsetFromPlayer.y, OffsetFromPlayer.z);
            GetComponent< Rigidbody >().AddForce(new Vector3(0.65f * (UnityEngine.Random.Range(Values[10].ParamValue, Values[11].ParamValue) * ((Leftier) ? -1 : 1)), 1f * UnityEngine.Random.Range(Values[10].ParamValue, Values[11].ParamValue), 0), ForceMode.Impulse);
            CurrState = Staters.Floating;
        } else {
            // No enemy to pay, so the coin goes straight back to the pool.
            ObjectPool.Recycle(transform);
        }
    }

    void Update() {
        Values[3].ParamValue = Time.time;
        GrowerM();
        KillerM();
    }

    void KillerM() {
        // Payment happens only if the player still touches an enemy at this moment; the sound,
        // particles and recycle happen either way.
        if (Values[3].ParamValue > Values[0].ParamValue) {
            Trackingtong.PlayOneShotOnSecondary(Bleep);
            transform.localScale = Vector3.zero;
            PlayerBribeScr.SpawnCoinPartsAtM(transform.position);
            if (Explorer.TouchedEnemy != null) {
                Trackingtong.MakeGoldNumbers(Explorer.TouchedEnemy, "1");
                if (Explorer.TouchedEnemy.GetComponent< EnemyBribeScr >()) {
                    Trackingtong.MakeBribeBallons(Explorer.TouchedEnemy);
                    Explorer.TouchedEnemy.GetComponent< EnemyBribeScr >().BribeSoFar++;
                }
            }
            ObjectPool.Recycle(transform);
        }
    }

    void GrowerM() {
        // Example: growth from 5.0 to 5.5 s gives half of TargetSize at 5.25 s. After the end
        // time, scaling stops and keeps the last computed scale.
        if (Values[3].ParamValue <= Values[1].ParamValue) {
            transform.localScale = Vector3.Lerp(Vector3.zero, TargetSize, Mathf.InverseLerp(Values[2].ParamValue, Values[1].ParamValue, Values[3].ParamValue));
        }
    }
}
