/*
 * Slides a HUD piece from a start position to an end position in local space, mirroring both on x
 * to face the opponent's side. For the player's piece the side comes from the movement component's
 * enemy flags; for an enemy's piece, it comes from the health component found on a parent.
 * OnEnable places the piece, and Update eases it toward the target every frame.
 */
using UnityEngine;

public class CombatHudPieceMoverScr : MonoBehaviour {

    //ENUMS:
    public enum Staters
    {
        Moving,
        Arrived,
    }

    public enum Users
    {
        PlayerUsing,
        EnemyUsing,
    }

    //COMPONENTS:
    public Explore_Movement Explorer;
    EnemyHealthPointsScript EnemScr;

    //VECTORS:
    public Vector3 StartPos;
    public Vector3 EndPos;

    //FLOATS:
    public float Speed;

    //OTHERS:
    public Staters CurrState;
    public Users CurrUser;

    // Use this for initialization
    void OnEnable()
    {
        switch (CurrUser)
        {
            case Users.PlayerUsing:
                // If both enemy flags are equal, neither branch runs and the position is left as
                // is.
                if (Explorer.EnemyLeft == true && Explorer.EnemyRight == false)
                {
                    transform.localPosition = new Vector3(-StartPos.x, StartPos.y, StartPos.z);
                }
                if (Explorer.EnemyRight == true && Explorer.EnemyLeft == false)
                {
                    transform.localPosition = new Vector3(StartPos.x, StartPos.y, StartPos.z);
                }
                break;
            // When no health component is cached yet, this enable looks it up first, then places
            // the piece as any later enable does.
            case Users.EnemyUsing:
                if (EnemScr == null)
                {
                    EnemScr = this.GetComponentInParent<EnemyHealthPointsScript>();
                }
                if (EnemScr.PlayerLeft == true)
                {
                    transform.localPosition = new Vector3(-StartPos.x, StartPos.y, StartPos.z);
                }
                else
                {
                    transform.localPosition = new Vector3(StartPos.x, StartPos.y, StartPos.z);
                }
                break;
        }
        CurrState = Staters.Moving;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            default:
                return;
            case Staters.Moving:
                Vector3 CurPos = transform.localPosition;
                // Local target that hides the EndPos field. If no flag is set it stays at the
                // origin, and if both are set the right-hand check, running second, wins.
                Vector3 EndPos = new Vector3();
                switch (CurrUser)
                {
                    case Users.PlayerUsing:
                        if (Explorer.EnemyLeft == true)
                        {
                            EndPos = new Vector3(-this.EndPos.x, this.EndPos.y, this.EndPos.z);
                        }
                        if (Explorer.EnemyRight == true)
                        {
                            EndPos = new Vector3(this.EndPos.x, this.EndPos.y, this.EndPos.z);
                        }
                        break;
                    case Users.EnemyUsing:
                        if (EnemScr.PlayerLeft == true)
                        {
                            EndPos = new Vector3(-this.EndPos.x, this.EndPos.y, this.EndPos.z);
                        }
                        if (EnemScr.PlayerRight == true)
                        {
                            EndPos = new Vector3(this.EndPos.x, this.EndPos.y, this.EndPos.z);
                        }
                        break;
                }
                // Only x and y are compared against a 0.005 margin; z is not checked.
                if (CurPos.x < EndPos.x - 0.005f ||
                    CurPos.x > EndPos.x + 0.005f ||
                    CurPos.y < EndPos.y - 0.005f ||
                    CurPos.y > EndPos.y + 0.005f)
                {
                    // Speed is the fraction of the remaining gap covered per frame. With Speed 0.1
                    // the piece moves 10% closer each frame, so it slows as it nears the target.
                    CurPos = Vector3.Lerp(CurPos, EndPos, Speed);
                    transform.localPosition = CurPos;
                }
                return;
        }
    }







}
