/*
 * Closes LocalisationKeyspace over RankingsKeys, adding no members of its own.
 */
using UnityEngine;

public class RankingsKeyspace : LocalisationKeyspace<RankingsKeys> { }
