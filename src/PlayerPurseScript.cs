/*
 * Holds the player's money as one public integer.
 */
using UnityEngine;

public class PlayerPurseScript : MonoBehaviour
{
    public int PlayerMoney;
}
