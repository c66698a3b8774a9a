/*
 * Closes LocalisationKeyspace over LivesKeys, adding no members of its own.
 */
using UnityEngine;

public class LivesKeyspace : LocalisationKeyspace<LivesKeys> { }
