/*
 * Callback type receiving a TurnBasedMatch plus a flag saying whether to auto-launch it.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
