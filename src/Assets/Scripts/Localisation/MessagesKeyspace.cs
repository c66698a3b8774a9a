/*
 * Closes LocalisationKeyspace over MessagesKeys, adding no members of its own.
 */
using UnityEngine;

public class MessagesKeyspace : LocalisationKeyspace<MessagesKeys> {}
