// Stand-in for 2D Toolkit's tk2dSprite: a plain sprite; all its state lives in tk2dBaseSprite and nothing is drawn.
public class tk2dSprite : tk2dBaseSprite
{
}
