/*
 * Draws a combo icon while the player on this object is fighting, using Icons[NotesCounter - 1],
 * so a count of 1 shows the first icon and 0 shows none.
 */
using UnityEngine;

public class CombatMulGuiDisplay : MonoBehaviour {

    public Texture2D[] Icons;

    public Rect DrawRect;

    Explore_Movement Explorer;

	// Use this for initialization
	void Start ()
    {
        Explorer = GetComponent<Explore_Movement>();
	}

    void OnGUI()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (Explorer.NotesCounter > 0)
            {
                GUI.DrawTexture(DrawRect, Icons[Explorer.NotesCounter - 1]);
            }
            else
            {
                return;
            }
        }  
    }
}
