/*
 * Touch joystick restriction of the on-screen controls. Explore_Movement keeps a reference to one
 * (Scripter), but no script reads it; the component holds nothing.
 */
using UnityEngine;

public class Joystick_Restrict : MonoBehaviour
{
}
