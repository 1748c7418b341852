/*
 * Turns a covering sprite opaque black and then brightens it back when the player first stays in
 * this trigger, hiding the listed objects at that moment.
 */
using UnityEngine;

public class UnfaderScript : MonoBehaviour
{
    public bool Active;
    public tk2dSprite TargetSprite;
    public float FadeSpeed;
    public GameObject[] Disables;

    void OnTriggerStay(Collider Detektor)
    {
        // Fires only once, because Active goes false and later frames inside the trigger do
        // nothing.
        if (Active == true)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                TargetSprite.color = new Color(0, 0, 0, 1);
                if (Disables.Length != 0)
                {
                    for (int i = 0; i < Disables.Length; i++)
                    {
                        Disables[i].SetActive(false);
                    } //END OF 'for'
                }
                Active = false;
            } //END OF 'if()'
        }
    } //END OF 'OnTriggerStay()'

    // Start is called before the first frame update
    void Start()
    {
        // Start sets Active to true whatever the inspector value is.
        Active = true;
    }

    // Update is called once per frame
    void Update()
    {
      // Each frame after the trigger, adds FadeSpeed to red, green and blue with alpha held at 1.
      // Once the blue check fails, this object disables itself.
      if (Active==false)
        {
            if (TargetSprite.color.b < 1)
            {
                TargetSprite.color = new Color(TargetSprite.color.r + FadeSpeed,
                    TargetSprite.color.g + FadeSpeed,
                    TargetSprite.color.b + FadeSpeed, 1);
            } 
            else
            {
                this.gameObject.SetActive(false);
            } 
        } 
    } //END OF 'Update()'
} //END OF FILE
