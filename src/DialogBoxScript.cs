/*
 * Draws an animated dialog box by cycling four textures loaded from Resources, scaled from a 1024
 * by 768 layout to the screen.
 */
using UnityEngine;

public class DialogBoxScript : MonoBehaviour
{
    public int GuiDepth;
    public bool GreenBoxes;
    public Texture2D[] Boxes;
    int CurrBox;
    float MaxTimer;
    float PerBoxTime = 0.085f;
    public float BoxSizeX;
    public float BoxSizeY;
    public float BoxPosX;
    public float BoxPosY;
    int ScrWid;
    int ScreHei;
    public Matrix4x4 matrix;
    
    void Awake()
    {
        Boxes = new Texture2D[4];
        for(int i = 1; i < 5; i++)
        {
            // GreenBoxes must be set before Awake; it selects the "Save " prefixed set.
            Boxes[i-1] = Resources.Load<Texture2D>("Character Icons/" + (GreenBoxes ? "Save " : "") + "Text Box " + i.ToString());
        }
        CurrBox = 0;
    }
    
    void Update()
    {
        ScrWid = Screen.width;
        ScreHei = Screen.height;
        float horizontalResMin = 768;
        float verticalResMin = 1024;
        // The scale is width/1024 by height/768, so a 1920 by 1080 screen gives 1.875 by 1.40625.
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,new Vector3(Screen.width / verticalResMin, Screen.height / horizontalResMin, 1));
        if(Time.time > MaxTimer)
        {
            // Advances every 0.085 seconds and wraps after the fourth box, about a 0.34 second
            // loop.
            if(CurrBox < Boxes.Length - 1)
            {
                CurrBox += 1;
            }
            else
            {
                CurrBox = 0;
            }
            MaxTimer = Time.time + PerBoxTime;
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        
        // Nothing is drawn until matrix is non-zero; Update sets it every frame.
        if(matrix != Matrix4x4.zero)
        { 
            GUI.matrix = matrix;
            GUI.DrawTexture(new Rect(BoxPosX, BoxPosY, BoxSizeX, BoxSizeY), Boxes[CurrBox]);
        }
    }
}
