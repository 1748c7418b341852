/*
 * Names of the hand clips in the player's Anims list that PlatformScript waits on. Nothing plays a
 * hand grab, let-go or pull clip, so each name points at an entry of the list that no script plays
 * (2, 118 and 119): the platform's collider is then never held back by them.
 */
public class Explore_Animations
{
    public enum Anims
    {
        HandGrab = 2,
        HandLetGo = 118,
        HandPullUp = 119,
        HandPullDown = 119
    }
}
