/*
 * Closes LocalisationKeyspace over RampKeys, adding no members of its own.
 */
using UnityEngine;

public class RampKeyspace : LocalisationKeyspace<RampKeys> { }
