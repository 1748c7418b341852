/*
 * Chooses a snow clip from a saved preference, plays it, and keeps this object on the player.
 * Start picks the light clip when the preference is 1 and the heavy clip for any other value. If
 * the chosen clip is missing, the object deactivates instead of playing.
 */
using UnityEngine;

public class SnowAmbientSoundScr : MonoBehaviour 
{
	public string SnowPref;
	public AudioClip HeavySnowSound;
	public AudioClip LightSnowSound;
	private Transform PlayerPost;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () 
	{
		bool SuccessB = false;
		if (PlayerPrefs.GetInt(SnowPref) == 1)// Light Snow
		{
			if (LightSnowSound != null)
			{
				GetComponent<AudioSource>().clip = LightSnowSound;
				SuccessB = true;
			}
		}// Heavy Snow
		else if (HeavySnowSound != null)
		{
			GetComponent<AudioSource>().clip = HeavySnowSound;
			SuccessB = true;
		}

		if (!SuccessB)
		{
			gameObject.SetActive(false);
		}
		else
		{
			GetComponent<AudioSource>().Play();
		}



	}


	

	void Update()
	{
		if (PlayerPost == null)
		{
			// The player is looked up each frame until found, and following starts on the next
			// frame.
			PlayerPost = Trackingtong.PlayerFindingMethod3().transform;
			}
			else
			{
			transform.position =PlayerPost.position;
		}
	}
}
