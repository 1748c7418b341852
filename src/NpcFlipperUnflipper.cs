/*
 * Keeps a sprite turned toward the player every frame. Once PlayerFindingMethod returns the
 * player, it compares x positions and sets FlipX so art drawn facing SpriteLooks points at them,
 * writing FlipX only when the value changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class NpcFlipperUnflipper : MonoBehaviour {

    public enum LookingDirs {Left, Right}

    public LookingDirs SpriteLooks;

    private GameObject PlayerS;

    private tk2dSprite Spritter;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () 
    {
        Spritter = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        OverM();
	}


    void OverM()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }


        // Example for left-facing art with the NPC at x=5: a player at x=2 leaves the sprite
        // unflipped, while a player at x=5 counts as being to the right and flips it.
        switch (SpriteLooks)
        {
            case LookingDirs.Left:
            if (PlayerS.transform.position.x < transform.position.x)
            {
                FlipperUnfliperM(false);
            }
            else
            {
                FlipperUnfliperM(true);
            }
            break;

            case LookingDirs.Right:
            if (PlayerS.transform.position.x < transform.position.x)
            {
                FlipperUnfliperM(true);
            }
            else
            {
                FlipperUnfliperM(false);
            }
            break;
        }

    }


    void FlipperUnfliperM(bool Make)
    {
        if (Spritter.FlipX != Make)
        {
            Spritter.FlipX = Make;
        }
    }
}
