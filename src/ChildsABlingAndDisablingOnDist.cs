/*
 * Turns the children of this object on only while the player is within Distance of their average
 * position, and off otherwise. Start computes that centre once and begins with the children
 * disabled in the Inactive state. Update waits until a player is found. Each state then checks the
 * distance and switches only when the boundary is crossed, so the enable and disable calls run
 * only on a change.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChildsABlingAndDisablingOnDist : MonoBehaviour {


    private List<Transform> Formers = new List<Transform>();
    public float Distance;
    private Transform PlayerS;

    public enum Staters
    {
        Active,
        Inactive

    }

    public Vector2 ComparePos;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;
	// Use this for initialization
	void Start ()
    {
        // The average includes this object's own position and every active descendant at Start;
        // inactive ones are skipped by GetComponentsInChildren. For example, a parent at (0,0)
        // with one child at (4,2) gives a centre of (2,1).
        int Hammonious = 0;

        ComparePos = Vector2.zero;

        Transform[] Chills = GetComponentsInChildren<Transform>();

        for(int i=0; i<Chills.Length; i++)
        {
            Hammonious = Hammonious + 1;

            ComparePos = ComparePos + new Vector2(Chills[i].position.x, Chills[i].position.y);
            
            if(Chills[i] != transform)
            {
                Formers.Add(Chills[i]);
            }
        }

        ComparePos = new Vector2((ComparePos.x / Hammonious), (ComparePos.y / Hammonious));
        Trackingtong.ObjectCheckDisabler(Formers);

        CurrState = Staters.Inactive;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3().transform;
        }

        else
        {
            switch(CurrState)
            {
                case Staters.Active:
                    ActiveM();
                    break;
                case Staters.Inactive:
                    InactiveM();
                    break;
                default:
                    break;

            }
        }
	}

    void ActiveM()
    {
        // Leaving needs a distance strictly greater than Distance, while entering accepts
        // equality, so at exactly Distance the children stay active.
        if(Vector2.Distance(new Vector2(PlayerS.position.x, PlayerS.position.y), ComparePos) > Distance)
        {
            Trackingtong.ObjectCheckDisabler(Formers);
            CurrState = Staters.Inactive;
        }
    }

    void InactiveM()
    {
        if(Vector2.Distance(new Vector2(PlayerS.position.x, PlayerS.position.y), ComparePos) <= Distance)
        {
            Trackingtong.ObjectCheckEnabler(Formers);
            CurrState = Staters.Active;
        }
    }
}
