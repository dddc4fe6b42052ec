/*
 * Callback type receiving an incoming Invitation plus a flag saying whether to auto-accept it.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(
        Invitation invitation, bool shouldAutoAccept);
}
