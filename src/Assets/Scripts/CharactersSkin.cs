// Names are the Spine skin names of the tutorial character.
public enum CharactersSkin
{
	Twitchy_showing,
	Twitchy_happy,
	Twitchy_happy2
}
