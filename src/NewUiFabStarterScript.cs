/*
 * Starter of the new UI prefab, on the same object as DrawManagerScr, which fetches it on Start.
 * Nothing reads it, so it carries no state.
 */
using UnityEngine;

public class NewUiFabStarterScript : MonoBehaviour
{
}
