#region Namespace Directives

using UnityEngine;

#endregion





/// <summary>
/// Keeps this object placed at a fixed offset from TargetText and mirrors its string every frame,
/// so TargetText must carry a TextMesh and this object must have its own.
/// </summary>
public class ShadowTextScript : MonoBehaviour
{


    public GameObject TargetText;

    private TextMesh TextToCopy;

    private TextMesh ShadowText;

    public float OffsetY;

    public float OffsetX;

    public float OffsetZ;

    public Color TextColor;


    // Start is called before the first frame update
    private void Start ()
    {
        TextToCopy = TargetText.GetComponent<TextMesh> ();
        ShadowText = GetComponent<TextMesh> ();

        // The colour is set once here; changing TextColor after Start has no effect.
        ShadowText.color = TextColor;
    }

 

    // Update is called once per frame
    private void Update ()
    {

        transform.position = new Vector3 (TargetText.transform.position.x + OffsetX,
            TargetText.transform.position.y + OffsetY,
            TargetText.transform.position.z + OffsetZ
            );


        // Copy text from the targettext to the shadowtext

        ShadowText.text = TextToCopy.text;


    }
}
