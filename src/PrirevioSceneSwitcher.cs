/*
 * Shows the integer counter NumberDetek as a GUI label, drawn through the matrix
 * PlayerTrackingFunctions builds; Update runs the input step, then the switch step, every frame.
 */
using UnityEngine;

public class PrirevioSceneSwitcher : MonoBehaviour
{
    //aqui inicializo las variables
    private int NumberDetek;

    //aqui inicializo los otros scripts
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Explore_Movement Explorer;
    PlayerHeatlhScript Lifer;

    //aqui inicializo los display ya sea de un texto o algo
    private string Textest;
    public Rect NumbersRect;
    public GUIStyle Styler;

    void Start()
    {
        // The counter is reset here on every start, so the label first reads 0.
        NumberDetek = 0;
        Explorer = GetComponent<Explore_Movement>();
        Lifer = GetComponent<PlayerHeatlhScript>();

    }

    // Update is called once per frame
    void Update()
    {
        InputM();
        SwitchM();
    }

    void OnGUI()
    {
        GUI.depth = 0;
        // Depth and matrix are set before the label so NumbersRect is laid out in whatever space
        // ScreenMatrixAdjuster returns.
        GUI.matrix = Trackingtong.ScreenMatrixAdjuster(new Matrix4x4());
        GUI.Label(NumbersRect, NumberDetek.ToString(), Styler);
    }

    private void SwitchM()
    {
    }

    private void InputM()
    {
    }
}
