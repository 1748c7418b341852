/*
 * At start, reads one integer PlayerPrefs setting and, if it matches the chosen check, moves each
 * listed object to its paired position; then it disables itself so this happens once.
 */
using UnityEngine;

public class MoveObjectOnPref : MonoBehaviour
{
    public string PrefToCheck;
    public GameObject[] ObjectsToMove;
    /// <summary>
    /// Paired with ObjectsToMove by index, so it needs at least as many entries or the loop throws.
    /// </summary>
    public Vector3[] TargetVectors;
    public TypeOfCheck CheckFor;


    public enum TypeOfCheck
    {
        CheckForActive,
        CheckForInactive,
    }

    void Start()
    {
        switch (CheckFor)
        {
            case TypeOfCheck.CheckForActive:
                // GetInt returns 0 for a missing key, so an unset setting counts as inactive.
                if (PlayerPrefs.GetInt(PrefToCheck) == 1)
                {
                    for (int i = 0; i < ObjectsToMove.Length; i++)
                    {
                        ObjectsToMove[i].transform.position = TargetVectors[i];
                    }
                }
                break;
            case TypeOfCheck.CheckForInactive:
                if (PlayerPrefs.GetInt(PrefToCheck) == 0)
                {
                    for (int i = 0; i < ObjectsToMove.Length; i++)
                    {
                        ObjectsToMove[i].transform.position = TargetVectors[i];
                    }
                }
                break;
        }

        enabled = false;
    }
}
