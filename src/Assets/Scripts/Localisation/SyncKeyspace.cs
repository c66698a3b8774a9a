/*
 * Closes LocalisationKeyspace over SyncKeys, adding no members of its own.
 */
using UnityEngine;

public class SyncKeyspace : LocalisationKeyspace<SyncKeys> { }
