/*
 * Closes LocalisationKeyspace over GeneralKeys, adding no members of its own.
 */
using UnityEngine;

public class GeneralKeyspace : LocalisationKeyspace<GeneralKeys> { }
