/*
 * Plays a looping sound at the player's position while another script sets CurrState. Idle stops
 * playback, Playing holds full volume, and Fading lowers the volume each frame until it stops.
 * Nothing happens until both the player and the AudioSource have been found.
 */
using UnityEngine;

public class SecondaryLoopedScr : MonoBehaviour {


	private Transform PlayerS;





	private float MaxVoler;
	private AudioSource Sourcert;
	public float VolSpeed = 0.01f;

	public enum Staters { Idle, Playing, Fading }
	public Staters CurrState;

	// Use this for initialization
	void Start () {

		// Start overrides the inspector value of VolSpeed. Full volume is 10% of the SFX setting,
		// so a setting of 0.8 gives 0.08, which fades out in four frames.
		VolSpeed = 0.02f;
		MaxVoler = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
		CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () {


		if (PlayerS == null) {

			// A new helper is created each frame until the player is found. PlayerFindingMethod3
			// is called a second time to read the found object.
			PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

			if (Trackingtong.PlayerFindingMethod3 () != null) {

				PlayerS = Trackingtong.PlayerFindingMethod3 ().transform;

			}

		} else {

			if (Sourcert == null) {

				Sourcert = GetComponent<AudioSource> ();

			} else {


				switch (CurrState) {

				case Staters.Idle:

					if (Sourcert.isPlaying) {

						Sourcert.Stop ();

					}


					break;

				case Staters.Playing:

					transform.position = PlayerS.position;

					if (Sourcert.volume != MaxVoler) {

						Sourcert.volume = MaxVoler;

					}
					break;

				case Staters.Fading:

					transform.position = PlayerS.position;

					Sourcert.volume -= VolSpeed;

					if (Sourcert.volume <= 0.0f) {

						Sourcert.Stop ();
						// Restores the volume after stopping, so the next Playing state starts at
						// full volume.
						Sourcert.volume = MaxVoler;
						CurrState = Staters.Idle;

					}
					break;





				}


			}


		}



	}
}
