/*
 * Closes LocalisationKeyspace over BonusGameCongratulationsKeys, adding no members of its own.
 */
using UnityEngine;

public class BonusGameCongratulationsKeyspace : LocalisationKeyspace<BonusGameCongratulationsKeys> { }
