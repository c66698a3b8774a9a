/*
 * Closes LocalisationKeyspace over TOTKeys, adding no members of its own.
 */
using UnityEngine;

public class TOTKeyspace : LocalisationKeyspace<TOTKeys> { }
