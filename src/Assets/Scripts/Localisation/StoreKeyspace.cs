/*
 * Closes LocalisationKeyspace over StoreKeys, adding no members of its own.
 */
using UnityEngine;

public class StoreKeyspace : LocalisationKeyspace<StoreKeys> { }
