/*
 * Opens a chest when the player stands in its trigger and presses joystick button 2. Opening shows
 * the open sprite, plays a sound and spawns DropOrLoot from ObjectPool. The PrefGetter key reads 1
 * while the chest is closed and is set to 0 on opening unless NoPrefSetting is set. Any value
 * other than 0 or 1 leaves Useable at its inspector value. The action icon shows only while the
 * player is in range and the chest is usable.
 */
using UnityEngine;

public class ChestDropScript : MonoBehaviour {

    public bool PlayerOn;
    public bool Useable;
    public bool DropsKey;

    public float UpDiff;
    public string PrefGetter;
    public bool NoPrefSetting;
    public Component DropOrLoot;
    public GameObject PlayerP;

    public AudioClip OpenSounds;

    public GameObject ActionIcon;

    void OnTriggerEnter(Collider HeIsHere)
    {
        if(HeIsHere.gameObject.tag == "Player")
        {
            PlayerOn = true;
        }
    }
    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerOn = false;
        }
    }

    void Start()
    {
        // The player is found by its clone name, and Update keeps looking for it while it is null.
        PlayerP = GameObject.Find("Main Character(Clone)");

       if (PlayerPrefs.GetInt(PrefGetter) == 1)
        {
            Useable = true;
        }

        // A missing key also reads 0, so such a chest starts open and unusable.
        if (PlayerPrefs.GetInt(PrefGetter) == 0)
        {
            Useable = false;
            GetComponent<tk2dSprite>().SetSprite("Chest 2");
        }

       // A zero or negative UpDiff becomes 1.2, which places the key drop above the chest.
       if (UpDiff <= 0f)
        {
            UpDiff = 1.2f;
        }




    }
	// Update is called once per frame
	void Update () {

        if (PlayerP == null)
        {
            PlayerP = GameObject.Find("Main Character(Clone)");
        }

        if (PlayerOn && Useable)
        {
            if (ActionIcon.activeInHierarchy == false)
            {
                ActionIcon.SetActive(true);
            }
        }
        else
        {

            if (ActionIcon.activeInHierarchy == true)
            {
                ActionIcon.SetActive(false);
            }

        }


        if (PlayerOn && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && Useable == true)
        {
            GetComponent<tk2dSprite>().SetSprite("Chest 2");
           
            GetComponent<AudioSource>().PlayOneShot(OpenSounds);

            if (DropsKey == false)
            {
                // Loot appears at the chest's x and y but on the player's z, so it lies in the
                // player's plane.
                ObjectPool.Spawn<Component>(DropOrLoot, new Vector3(transform.position.x, transform.position.y, PlayerP.transform.position.z));
            }
           
            if(DropsKey == true)
            {
                // The pickup script on DropOrLoot is set to write 0 under this chest's key when
                // the key is collected. A pool is then created and the key is spawned UpDiff units
                // above the chest.
                ItemPickUpScript Trucker = DropOrLoot.GetComponent<ItemPickUpScript>();
                Trucker.Preffer.PrefName = PrefGetter;
                Trucker.SetsPref = true;
                Trucker.Preffer.PrefValue = 0;

                ObjectPool.CreatePool<Component>(DropOrLoot);
                ObjectPool.Spawn<Component>(DropOrLoot, new Vector3(transform.position.x, transform.position.y + UpDiff, PlayerP.transform.position.z));

            }

            if (!NoPrefSetting)
            {
                PlayerPrefs.SetInt(PrefGetter, 0);
            }
            Useable = false;



        }

        // Once the chest is unusable its collider is turned off, so the trigger no longer reacts.
        if (Useable == false)
        {
            GetComponent<Collider>().enabled = false;
        }

	}

}
