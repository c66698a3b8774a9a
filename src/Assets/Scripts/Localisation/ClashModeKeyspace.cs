/*
 * Closes LocalisationKeyspace over ClashModeKeys, adding no members of its own.
 */
using UnityEngine;

public class ClashModeKeyspace : LocalisationKeyspace<ClashModeKeys> { }
