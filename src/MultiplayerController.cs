/*
 * Wraps the Google Play Games platform in one lazily created controller that signs the player in,
 * shows the leaderboard, runs real-time quick matches and receives room events. The private
 * constructor activates the platform, so every caller goes through Instance. SignInAndStartMPGame
 * authenticates, with one fallback attempt through TrySignIn. StartMatchMaking then asks for a
 * one-opponent quick game keyed by the selected language and registers this same instance as the
 * room listener. Room callbacks report progress through ShowMPStatus into
 * WaitingRoom.LobbyMessage. OnRealTimeMessageReceived keeps the last decoded message in
 * ReceivedMsg for other scenes to read.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using System.Text;

/// <summary>
/// Starts a multiplayer game.
/// </summary>
public class MultiplayerController : RealTimeMultiplayerListener
{	
 	static System.Action<bool> go; 

    /// <summary>
    /// Overwritten with the selected language id before each quick-game request, so players are
    /// grouped by language.
    /// </summary>
    private uint gameVariation = 0;

    /// <summary>
    /// Both bounds are 1, so each quick game asks for exactly one opponent, which makes a
    /// two-player room.
    /// </summary>
    private uint minimumOpponents = 1;
    private uint maximumOpponents = 1;

	/// <summary>
	/// Holds the last real-time payload decoded as UTF-8; StartUp.MultiPlayer resets it to empty
	/// before loading the multiplayer scene.
	/// </summary>
	public string ReceivedMsg = string.Empty ;

	/// <summary>
	/// Counts the remaining room-connection retries. OnRoomConnected decrements it on each failure
	/// and zeroes it on success, so once connected a later failure starts no retry.
	/// </summary>
	private int reTry = 5;
	/// <summary>
	/// Allows the TrySignIn fallback in SignInAndStartMPGame only once for the controller's
	/// lifetime; nothing shown sets it back to true.
	/// </summary>
	private bool retrySignin = true;

    private static MultiplayerController _instance = null;
    /// <summary>
    /// The first access constructs the controller, which activates Play Games; every later access
    /// returns that same object.
    /// </summary>
    public static MultiplayerController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MultiplayerController();
            }
            return _instance;
        }
    }

    private bool isConnected;
	private string leaderBoardID =  "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Enables plugin debug logging and makes Play Games the active social platform, so Social
    /// calls such as ReportScore go through it.
    /// </summary>
    private MultiplayerController()
    {
        // recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
	
    }



    /// <summary>
    /// Starts quick-game if success, else guide the user to signin
    /// </summary>
    public void SignInAndStartMPGame()
    {
		// A user who is already authenticated goes straight to matchmaking; otherwise the outcome
		// arrives later in the authentication callback.
		if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
			PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
					ShowMPStatus("We're signed in! Welcome " +  PlayGamesPlatform.Instance.localUser.userName);
				StartMatchMaking();
                }
                else
                {
					ShowMPStatus("You're not signed in. Retry..");
					// Only the first failed sign-in gets a second, non-silent TrySignIn. If that
					// also fails, the Start scene is loaded. Any later failure only sets the
					// status message.
					if(retrySignin){
						retrySignin = false;
						TrySignIn(false, (bool signedIn) => {
						if(signedIn){
							StartMatchMaking();
						}else{
                    Application.LoadLevel("Start");
					}
						});
					}
                }
            });
        }
        else
        {
			ShowMPStatus("You're already signed in.");
            //Sign-in already, so start looking for players.
			StartMatchMaking();
        }
    }

	/// <summary>
	/// Sign-in answers later, so the result that counts is the one handed to signedIn.
	/// </summary>
	public  bool TrySignIn(bool IsSilent, System.Action<bool> signedIn = null){

		// In the not-yet-authenticated branch this value is returned as soon as Authenticate is
		// called, so it holds only what the callback had set by then.
		bool loginSuccess=false;
		if (!PlayGamesPlatform.Instance.localUser.authenticated)
		{
			// IsSilent is passed as the platform's silent flag: true attempts sign-in without
			// showing sign-in UI.
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{
					if (success)
					{
						ShowMPStatus("Signed in! Welcome " +  PlayGamesPlatform.Instance.localUser.userName);
						loginSuccess = true;
					}
					else
					{
						ShowMPStatus("You are not signed in.");
						loginSuccess=false;
					}
					if (signedIn != null) signedIn(success);
				},IsSilent);
		}
		else
		{
			ShowMPStatus("We're already signed in");
			loginSuccess = true;
			// When the user is already signed in, the callback still fires at once with true, so
			// callers handle both cases through one path.
			if (signedIn != null) signedIn(true);
		}


		return loginSuccess;
	}

	/// <summary>
	/// Signs in if needed, silently when IsSilent is true, and opens the leaderboard UI for
	/// leaderBoardID only after sign-in succeeds.
	/// </summary>
	public void TrySignInAndShowLeaderBoard(bool IsSilent){

		if (!PlayGamesPlatform.Instance.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{
					if (success)
					{
						ShowMPStatus("Silently signed in! Welcome " +  PlayGamesPlatform.Instance.localUser.userName);
						PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardID);
					}
					else
					{
						ShowMPStatus("Oh... we're not signed in.");
					}
				},IsSilent);
		}
		else
		{
			ShowMPStatus("We're already signed in");
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardID);
		}


	
	}


	public void SignOut(){
	 
		PlayGamesPlatform.Instance.SignOut();
	}

	public bool IsAuthenticated(){
		 return PlayGamesPlatform.Instance.localUser.authenticated;
	}

    /// <summary>
    /// Leave the game and shut down.
    /// </summary>
    public void LeaveGame()
	{
		// Both null checks let this run before the platform or its real-time client exists.
		if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.RealTime != null)
		{
			// leave room
			PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		}
	}


    /// <summary>
    /// Create a quick-game setting and start
    /// </summary>
    private void StartMatchMaking()
	{
		// The language enum value doubles as the quick-game variant, so
		// WordSettings.currentSelectLanguage must be set before matchmaking.
		gameVariation = (uint)WordSettings.currentSelectLanguage;
		ShowMPStatus("Start looking for players with language " + WordSettings.GetCurrentLanguageString());

        // create quick game
		PlayGamesPlatform.Instance.RealTime.CreateQuickGame(minimumOpponents, maximumOpponents, gameVariation, MultiplayerController.Instance);

    }


	/// <summary>
	/// Logs the message and writes it to the static WaitingRoom.LobbyMessage, which the waiting
	/// room draws every frame.
	/// </summary>
	void ShowMPStatus(string message)
	{
		Debug.Log(message);
		WaitingRoom.LobbyMessage = message;
	}

	    #region implemented abstract members of RealTimeMultiplayerListener

		//@inteface RealTimeMultiplayerListener - connection
		public void OnRoomSetupProgress(float percent)
		{
			// The percent argument is ignored; every progress update shows the same waiting text.
			ShowMPStatus("Waiting for online players to join, with language " + WordSettings.GetCurrentLanguageString() +  "...");
		}

		/// <summary>
		/// A failed connection waits 500 ms on the calling thread, leaves the room and reruns the
		/// whole sign-in and matchmaking flow. Because reTry starts at 5, this happens at most five
		/// times.
		/// </summary>
		public void OnRoomConnected(bool success)
		{
			if (success)
			{
				//Connected
				ShowMPStatus("We are connected to the room! About to start...");
				reTry = 0;
			}
			
			else if(reTry > 0)
			{
				System.Threading.Thread.Sleep(500);
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				//we can't connect to the room, try again and resend request 
				SignInAndStartMPGame();
				reTry--;
			}
		}

		/// <summary>
		/// Only posts a status message; the method itself takes no further action.
		/// </summary>
		public void OnLeftRoom()
		{
			ShowMPStatus("You have left the room. Attempt to reconnect ....");
			// we have left or failed to make the room
		}

		public void OnPeersConnected(string[] participantIds)
		{
			foreach (string participantId in participantIds)
			{
				ShowMPStatus("Player " + participantId + " has joined.");

			}
		}

		public void OnPeersDisconnected(string[] participantIds)
		{
			foreach (string participantId in participantIds)
			{

				ShowMPStatus("Player " + participantId + " has left.");
			}
		}

		//@interface RealTimeMultiplayerListener message handler, message passing
		public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
		{

		// Payload bytes are read as UTF-8, so senders must encode text the same way. ReceivedMsg
		// keeps only the latest message.
		string msg= Encoding.UTF8.GetString(data);
			ShowMPStatus("We have received " + msg +  "  from participant ID:" + senderId);

			ReceivedMsg=msg;
		}

		#endregion


		// Utilities
		public List<Participant> GetAllPlayers()
		{

			return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
		}

		public string GetMyParticipantId()
		{

			return PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;
		}

		public string GetMyParticipantDisplayname()
		{
			return PlayGamesPlatform.Instance.RealTime.GetSelf().DisplayName;
		}

		public bool IsConnectedToRoom()
		{
            // WaitingRoom.Update polls this every frame; it returns false while the platform or
            // its real-time client is absent.
            if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.RealTime != null)
			{

			return PlayGamesPlatform.Instance.RealTime.IsRoomConnected();
			}
			return false;
		}


		public void ReportScore(long theScore){
			
			// The result callback does nothing with success, and the method returns before the
			// report completes.
			Social.ReportScore (theScore, leaderBoardID, (bool success) => {
				return;
			});

		}



}
