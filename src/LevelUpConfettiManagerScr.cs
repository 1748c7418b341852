/*
 * Plays a confetti burst at the player's position plus OffsetFromPlayer each time the object is
 * enabled. After MakeFadeM stops emission, Update polls the particle system and deactivates the
 * object once no particles remain.
 */
using UnityEngine;

public class LevelUpConfettiManagerScr : MonoBehaviour {
    
    public ParticleSystem Particler;
    public Vector3 OffsetFromPlayer;
    float TimeHolder;
    public Staters CurrState;
    public enum Staters{Idle,Fading}
    void OnEnable(){


        // Stop and Clear first so particles left from an earlier burst do not carry over; a
        // Player-tagged object must exist.
        Particler.Stop ();
        Particler.Clear ();
       var   Transformer = GameObject.FindWithTag ("Player").transform; 
       transform.position = Transformer.transform.position + OffsetFromPlayer;
        Particler.Play ();

        CurrState = Staters.Idle;
    }
    void Update () {

        switch (CurrState) {
        case Staters.Fading:
            FadingM ();
            break;
        }


    }
    void FadingM(){
        switch (Particler.IsAlive ()) {
        case false:
            gameObject.SetActive (false);
            break;
        }
    }
    public void MakeFadeM(){
        
       
        Particler.Stop ();

        CurrState = Staters.Fading;

    }
}
