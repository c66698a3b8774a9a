/*
 * Closes LocalisationKeyspace over SettingsKeys, adding no members of its own.
 */
using UnityEngine;

public class SettingsKeyspace : LocalisationKeyspace<SettingsKeys> { }
