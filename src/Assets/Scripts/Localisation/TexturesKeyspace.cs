/*
 * Closes LocalisationKeyspace over TextureKeys, adding no members of its own.
 */
using UnityEngine;

public class TexturesKeyspace : LocalisationKeyspace<TextureKeys> { }
