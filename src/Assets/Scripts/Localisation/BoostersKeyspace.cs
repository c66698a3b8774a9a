/*
 * Closes LocalisationKeyspace over BoosterKeys, adding no members of its own.
 */
using UnityEngine;

public class BoostersKeyspace : LocalisationKeyspace<BoosterKeys> { }
