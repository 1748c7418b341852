/*
 * Each frame picks the door's action icon: the interact icon while the door type is Locked,
 * otherwise the enter icon. It hides the icon not in use and never activates either one.
 */
using UnityEngine;

public class LockedDoorIconsManagerScr : MonoBehaviour
{
    public EnterableDoorScript DoorScr;
    public GameObject InteractIcon;
    public GameObject EnterIcon;
    private void Update()
    {
        
        if (DoorScr.TypeOfDoor == EnterableDoorScript.DoorTypes.Locked)
        {
            // Assigns only when the value differs, so an icon already set is left as it is.
            if(DoorScr.ActionIcon != InteractIcon)
            {
                DoorScr.ActionIcon = InteractIcon;
            }
            if (EnterIcon.activeInHierarchy == true)
            {
                EnterIcon.SetActive(false);
            }
            return;
        }
        if(DoorScr.ActionIcon != EnterIcon)
        {
            DoorScr.ActionIcon = EnterIcon;
        }

        if(InteractIcon.activeInHierarchy == true)
        {
            InteractIcon.SetActive(false);
        }
    }
}
