/*
 * Closes LocalisationKeyspace over SpecialOfferKeys, adding no members of its own.
 */
using UnityEngine;

public class SpecialOfferKeyspace : LocalisationKeyspace<SpecialOfferKeys> { }
