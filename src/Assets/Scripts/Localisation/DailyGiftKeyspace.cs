/*
 * Closes LocalisationKeyspace over DailyGiftKeys, adding no members of its own.
 */
using UnityEngine;

public class DailyGiftKeyspace : LocalisationKeyspace<DailyGiftKeys> { }
