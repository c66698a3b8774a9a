/*
 * Closes LocalisationKeyspace over FreeCoinsAwaitKeys, adding no members of its own.
 */
using UnityEngine;

public class FreeCoinsAwaitKeyspace : LocalisationKeyspace<FreeCoinsAwaitKeys> { }
