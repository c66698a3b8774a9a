/*
 * Closes LocalisationKeyspace over LikeUsKeys, adding no members of its own.
 */
using UnityEngine;

public class LikeUsKeyspace : LocalisationKeyspace<LikeUsKeys> { }
