/*
 * Closes LocalisationKeyspace over InviteFriendsKeys, adding no members of its own.
 */
using UnityEngine;

public class InviteFriendsKeyspace : LocalisationKeyspace<InviteFriendsKeys> { }
