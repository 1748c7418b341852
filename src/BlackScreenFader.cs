/*
 * Fades in a full-screen black texture from transparent after Start and draws it through OnGUI on
 * every GUI pass.
 */
using UnityEngine;

public class BlackScreenFader : MonoBehaviour
{
    Texture2D Filter;
    Color GuiColor;

    void Start()
    {
        GuiColor.a = 0f;

        Filter = Resources.Load<Texture2D>("GUI Elements/Menu Elements/PureBlackFilter");
    }

    void Update()
    {
        if(GuiColor.a < 1f)
        {
            // Adding 1/30 per frame reaches full opacity after 30 frames, about half a second at
            // 60 fps.
            GuiColor.a += (1f/ 30f);
        }
    }

    void OnGUI()
    {

        GUI.color = GuiColor;
        GUI.depth = 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);

    }
}
