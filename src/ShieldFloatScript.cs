/*
 * Moves the object up and down around the height it had when enabled, turning back at CenterDiff
 * above or below that height. UP and DOWN hold the current direction between frames, and if
 * neither is set on enable one is picked at random.
 */
#region Namespace Directives

using UnityEngine;

#endregion









public class ShieldFloatScript : MonoBehaviour
{

    public Vector3 InitialPos;
    private float MaxHeigh;
    private float MinimHeigh;

    public float CenterDiff;

    public bool UP, DOWN;

    public float MoveSpeed;

    private void OnEnable ()
    {
        InitialPos = transform.position;

        MaxHeigh = InitialPos.y + CenterDiff;
        MinimHeigh = InitialPos.y - CenterDiff;

        // A direction preset in the inspector is kept. Random.Range(0, 50) returns 0 to 49, so
        // values under 25 (half the outcomes) go up.
        if (!UP && !DOWN)
        {
            if (Random.Range (0, 50) < 25)
            {
                UP = true;
            }
            else
            {
                DOWN = true;
            }
        }


    }

    private void Update ()
    {
        if (transform.position.y >= MaxHeigh)
        {
            UP = false;
            DOWN = true;
        }

        if (transform.position.y <= MinimHeigh)
        {
            UP = true;
            DOWN = false;
        }

        if (UP)
        {
            transform.Translate (Vector3.up * MoveSpeed * Time.deltaTime);
        }


        if (DOWN)
        {
            transform.Translate (Vector3.down * MoveSpeed * Time.deltaTime);
        }

    }

}
