/*
 * Closes LocalisationKeyspace over GameUIKeys, adding no members of its own.
 */
using UnityEngine;

public class GameUIKeyspace : LocalisationKeyspace<GameUIKeys> { }
