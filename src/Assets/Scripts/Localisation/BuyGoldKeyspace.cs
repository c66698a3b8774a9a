/*
 * Closes LocalisationKeyspace over BuyGoldKeys, adding no members of its own.
 */
using UnityEngine;

public class BuyGoldKeyspace : LocalisationKeyspace<BuyGoldKeys> { }
