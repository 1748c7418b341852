/*
 * Hurts the player when this particle system's particles hit them, tossing them away from the
 * emitter. It then ignores further hits until the player is no longer being tossed and
 * DamageSafeTime has passed. The BossBack type also counts hits, and once Counter has reached
 * MaxHits it tells SalserissimoManagerScr to end the spew.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalseroSpewScr : MonoBehaviour {

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int MaxHits;
    public int Counter;
    public int DamagePerParticle;
    public float PushForce;
    float DamageTimeHolder;
    public float DamageSafeTime;

    Explore_Movement Explorer;
    ParticleSystem Particler;

    public Staters CurrState;
    public enum Staters { Normal, EyeFraming };
    public SystemTypes SystemType;
    public enum SystemTypes {Normal, BossBack };
    IEnumerator Numerator;

    void OnParticleCollision(GameObject Player){

        // The colliding object counts as the player only if it has Explore_Movement, and hits
        // while the player is already Tossed are ignored.
        if(CurrState == Staters.Normal && Player.GetComponent<Explore_Movement>()) {

            if(Explorer == null) { Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>(); }

            if (Explorer.Over_State != Explore_Movement.Player_States.Tossed) {

                // The push is horizontal, away from the emitter, with a slight upward lift: a
                // player to the right gets (1, 0.2, 0), otherwise (-1, 0.2, 0).
                if (Player.transform.position.x > transform.position.x) { Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(1, 0.2f, 0), PushForce); }

                else { Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(-1, 0.2f, 0), PushForce); }

                switch (SystemType) {

                    case SystemTypes.Normal: CurrState = Staters.EyeFraming; break;

                    case SystemTypes.BossBack:

                        // Damage is dealt before this check. With Counter 0 and MaxHits 3, hits
                        // one to three raise Counter to 3 and each start a safe window. The fourth
                        // hit also ends the spew and leaves the state Normal.
                        if(Counter >= MaxHits) {

                            if(GameObject.Find("Salserissimo Manager") && GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>()) {

                                GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>().EndTheSpewM();

                            }

                        }

                        else {

                            Counter++;

                            CurrState = Staters.EyeFraming;
                        }

                        break;
                }

            }
        }
    }

    void Start()
    {

    }

    void Update()
    {
        CheckForActive();
    }

    void CheckForActive() {

        if(CurrState == Staters.EyeFraming) {

            if(Explorer == null) { Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>(); }

            if (Explorer.Over_State == Explore_Movement.Player_States.Tossed) {

                // While the player is tossed, the deadline keeps moving, so the window lasts
                // DamageSafeTime after the toss ends. For example, a toss ending at 5 s with a 1.5
                // s safe time returns to Normal after 6.5 s.
                DamageTimeHolder = Time.time + DamageSafeTime;
            }

            else {

                if(Time.time > DamageTimeHolder) {

                    CurrState = Staters.Normal;
                }
            }
        }
    }

}
