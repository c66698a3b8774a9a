/*
 * Closes LocalisationKeyspace over EndGameKeys, adding no members of its own.
 */
using UnityEngine;

public class EndGameKeyspace : LocalisationKeyspace<EndGameKeys> { }
