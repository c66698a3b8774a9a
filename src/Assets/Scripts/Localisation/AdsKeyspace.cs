/*
 * Closes LocalisationKeyspace over LikeUsKeys as a concrete, member-free non-generic type.
 */
using UnityEngine;

public class AdsKeyspace : LocalisationKeyspace<LikeUsKeys> { }
