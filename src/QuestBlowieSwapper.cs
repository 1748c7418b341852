/*
 * Each frame, checks whether every quest object is active. When all are and the final object isn't
 * active yet, it hides the start object, shows the final one and turns itself off. An empty array
 * counts as complete.
 */
using UnityEngine;

public class QuestBlowieSwapper : MonoBehaviour
{
    public GameObject StartBlowie;
    public GameObject FinalBlowie;
    public GameObject[] QuestBlowies;
    bool Completed;

    void Update()
    {
        Completed = true;
        foreach (GameObject Go in QuestBlowies) { if (!Go.activeInHierarchy) { Completed = false; } }
        if (Completed && !FinalBlowie.activeInHierarchy) 
        { 
            StartBlowie.SetActive(false); 
            FinalBlowie.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
