/*
 * Enumerations naming the audio channels, sound effects and music tracks.
 */
namespace DalbeNix.AudioManager;

public enum Channels
{
	SFX = 0,
	Music = 1
}

public enum SFX
{
	Laser = 0,
	PowerUp = 1
}

public enum Music
{
	Music_1 = 0,
	Music_2 = 1
}
