/*
 * Holds a state enum, five GameObject slots with matching position and choice fields, and a timing
 * flag. OnEnable and Update have empty bodies, so enabling it changes nothing at run time.
 */
using UnityEngine;

public class Puzzle1Script : MonoBehaviour
{
    public enum Puzzle1States { Moving, Standing,Starting,Selecting,Correct,Incorrect}
    /// <summary>
    /// Initialized to Starting; without the initializer it would default to Moving, the enum's
    /// first value.
    /// </summary>
    public Puzzle1States CurrPuzzleState = Puzzle1States.Starting;
    public GameObject Object1;
    public GameObject Object2;
    public GameObject Object3;
    public GameObject Object4;
    public GameObject Object5;
    private Vector3 Pos1;
    private Vector3 Pos2;
    private Vector3 Pos3;
    private Vector3 Pos4;
    private Vector3 Pos5;
    private bool Chose1;
    private bool Chose2;
    private bool Chose3;
    private bool Chose4;
    private bool Chose5;
    private bool Timing;

    private void OnEnable()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
