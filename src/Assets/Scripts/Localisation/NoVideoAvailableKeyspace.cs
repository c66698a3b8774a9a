/*
 * Closes LocalisationKeyspace over NoVideoAvailableKeys, adding no members of its own.
 */
using UnityEngine;

public class NoVideoAvailableKeyspace : LocalisationKeyspace<NoVideoAvailableKeys> { }
