/*
 * Places the speech balloon at OffsetFrom from the player each frame and flips its sprite
 * depending on which side of the player it ends up. The side comes from EnemyRight while Fighting
 * and from right otherwise. CurrRott decides which world axis that side mirrors: x for the 0 and
 * 180 rotations, z for 90 and 270, with 180 and 270 reversing the sign.
 */
using UnityEngine;

public class PlayerBallonScr : MonoBehaviour {
    tk2dSprite Spritter;
    public Explore_Movement Exper;
    private Transform Transer;
    public Vector3 OffsetFrom;
	// Use this for initialization
	void Start () {
        Spritter = GetComponent<tk2dSprite>();
        // Exper must be set in the inspector; its transform is cached once here.
        Transer = Exper.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool right = false;
        if (Exper.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if(Exper.EnemyRight)
            {
                right = true;
            }
        }
        else
        {
            if(Exper.right)
            {
                right = true;
            }
        }

        switch (Exper.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                // Example: with OffsetFrom.x 0.5, right true puts the balloon 0.5 toward +x from
                // the player, and right false puts it 0.5 toward -x.
                transform.position = new Vector3(Transer.position.x + (OffsetFrom.x * (right ? 1 : -1)), Transer.position.y + OffsetFrom.y,
                 Transer.position.z + OffsetFrom.z);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                transform.position = new Vector3(Transer.position.x + OffsetFrom.x, Transer.position.y + OffsetFrom.y,
                    Transer.position.z + (OffsetFrom.z * (right?1:-1)));
                break;
            case Explore_Movement.PlayerRotts.Back180:
                transform.position = new Vector3(Transer.position.x + (OffsetFrom.x * (right ? -1 : 1)), Transer.position.y + OffsetFrom.y,
                 Transer.position.z + OffsetFrom.z);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                transform.position = new Vector3(Transer.position.x + OffsetFrom.x, Transer.position.y + OffsetFrom.y,
                    Transer.position.z + (OffsetFrom.z * (right ? -1 : 1)));
                break;
        }

   
        // FlipX only looks at world x. On the 90 and 270 rotations, where the x offset never
        // changes sign, the flip depends solely on the sign of OffsetFrom.x.
        if(transform.position.x <= Transer.position.x)
        {
            Spritter.FlipX = false;
        }
        else
        {
            Spritter.FlipX = true;
        }
    }
}
