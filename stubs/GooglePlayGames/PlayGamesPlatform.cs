// Stand-in for the Play Games plug-in (sign-in, leaderboards, real-time rooms), which needs the
// Play Games service: sign-in succeeds as this machine's user, leaderboards keep the scores reported
// in this run, and a quick game opens a room that one opponent joins a second later, whose messages
// come from the player's `peer` command.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName => authenticated ? Environment.UserName : string.Empty;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();
        public RealTimeMultiplayerClient RealTime { get; } = new RealTimeMultiplayerClient();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Sign-in always succeeds here and the silent flag is ignored, unlike the plug-in, which
        /// asks the Play Games service and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent) => localUser.Authenticate(callback);

        public void SignOut() => localUser.authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                (boards.TryGetValue(board, out var scores) ? scores : boards[board] = new List<long>()).Add(score);
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI(string board) => Device.Show("leaderboard " + board,
            boards.TryGetValue(board, out var scores) ? string.Join(", ", scores.OrderByDescending(s => s)) : "no scores");
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public class Participant
    {
        public string ParticipantId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class RealTimeMultiplayerClient
    {
        /// <summary>Whether the local player's id sorts before the opponent's (the player's --seat).</summary>
        public static bool LocalSortsFirst = true;
        /// <summary>The opponent joins this long after the room opens.</summary>
        const float JoinDelay = 1f;
        RealTimeMultiplayerListener listener;
        bool open, connected;
        float opened;

        Participant Opponent => new Participant { ParticipantId = LocalSortsFirst ? "p2" : "p1", DisplayName = "Opponent" };

        /// <summary>
        /// The opponent counts are ignored: the room always gets the one fixed opponent.
        /// </summary>
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variation, RealTimeMultiplayerListener listener)
        {
            this.listener = listener;
            Device.Show("room", string.Format("variation {0}, with {1}", variation, Opponent.DisplayName));
            listener.OnRoomSetupProgress(50);
            open = true;
            opened = Time.time;
        }

        /// <summary>
        /// Unlike the plug-in, polling here is what connects the room: the first call at least a
        /// second after it opened fires OnRoomConnected and OnPeersConnected.
        /// </summary>
        public bool IsRoomConnected()
        {
            if (open && !connected && Time.time >= opened + JoinDelay)
            {
                connected = true;
                listener.OnRoomConnected(true);
                listener.OnPeersConnected(new[] { Opponent.ParticipantId });
            }
            return connected;
        }

        public Participant GetSelf() => new Participant { ParticipantId = LocalSortsFirst ? "p1" : "p2", DisplayName = PlayGamesPlatform.Instance.localUser.userName };

        public List<Participant> GetConnectedParticipants() => new List<Participant> { GetSelf(), Opponent };

        /// <summary>
        /// Nothing is sent: the text goes to the screen, and the reliable flag is ignored.
        /// </summary>
        public void SendMessageToAll(bool reliable, byte[] data) => Device.Show("sent to opponent", System.Text.Encoding.UTF8.GetString(data));

        /// <summary>A message from the opponent.</summary>
        public void Receive(string message)
        {
            if (connected)
                listener.OnRealTimeMessageReceived(true, Opponent.ParticipantId, System.Text.Encoding.UTF8.GetBytes(message));
        }

        public void LeaveRoom()
        {
            open = connected = false;
            Device.Show("room", "left");
            listener?.OnLeftRoom();
        }
    }

    public class Invitation { }

    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata { }
}
