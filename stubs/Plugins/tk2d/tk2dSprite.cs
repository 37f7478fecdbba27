// Stand-in for 2D Toolkit's tk2dSprite: the sprite component the game's files look up; everything it keeps is in tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}
