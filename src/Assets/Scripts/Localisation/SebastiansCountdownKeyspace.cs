/*
 * Closes LocalisationKeyspace over SebastiansCountdownKeys, adding no members of its own.
 */
using UnityEngine;

public class SebastiansCountdownKeyspace : LocalisationKeyspace<SebastiansCountdownKeys> { }
