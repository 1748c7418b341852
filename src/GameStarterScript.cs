/*
 * Marks a scene as a game start. It sits on the object named "Gamestarter"; the player's scripts
 * look that object up as they start, and its presence makes them start ready for play: full
 * health (PlayerHeatlhScript) and the battle HUD and fight state reset (Explore_Movement). The
 * marker itself has nothing to do.
 */
using UnityEngine;

public class GameStarterScript : MonoBehaviour
{
}
