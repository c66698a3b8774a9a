/*
 * Closes LocalisationKeyspace over RoadblockKeys, adding no members of its own.
 */
using UnityEngine;

public class RoadblockKeyspace : LocalisationKeyspace<RoadblockKeys> { }
