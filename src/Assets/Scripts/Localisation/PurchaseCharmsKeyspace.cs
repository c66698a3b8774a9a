/*
 * Closes LocalisationKeyspace over InLevelPurchaseCharms, adding no members of its own.
 */
using UnityEngine;

public class PurchaseCharmsKeyspace : LocalisationKeyspace<InLevelPurchaseCharms> { }
