/*
 * On-screen jump button of the touch controls. Explore_Movement keeps a reference to one (Jumper),
 * but no script reads it; the component holds nothing.
 */
using UnityEngine;

public class Jump_Button : MonoBehaviour
{
}
