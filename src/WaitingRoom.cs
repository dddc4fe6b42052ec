/*
 * Shows the multiplayer lobby. Start sets an opening message and begins sign-in and matchmaking.
 * OnGUI draws the static LobbyMessage, which MultiplayerController keeps updating. Update switches
 * to the game scene once a room is connected. The main-menu button and BackToMain both leave the
 * room before returning to the Start scene.
 */
using UnityEngine;
using System.Collections;

public class WaitingRoom : MonoBehaviour
{
	private bool showLobbyDialog = false;

	public static string LobbyMessage = null;


	// Use this for initialization
	void Start()
	{
		LobbyMessage = "Starting a multi-player game...";

		showLobbyDialog = true;

		MultiplayerController.Instance.SignInAndStartMPGame();


	}

	// Update is called once per frame
	void Update()
	{
		//if ready, proceed language
		if (MultiplayerController.Instance.IsConnectedToRoom())
		{

			// This is checked every frame, so the scene changes on the first frame after the room
			// connects.
			Application.LoadLevel("wordse");
		}
	}

	public void SetLobbyStatusMessage(string message)
	{
		LobbyMessage = message;
	}

	public void HideLobby()
	{
		LobbyMessage = string.Empty;
		showLobbyDialog = false;
	}

	private void LeaveMPGame(){
		MultiplayerController.Instance.LeaveGame();
	}

	void OnGUI()
	{

		float screenWidth = Screen.width * 0.5f;
		float screenHeight = Screen.height * 0.5f;

		GUIStyle myStyle = GUI.skin.GetStyle("Label");
		// The font grows with screen width: a screen 1080 px wide gives 20 + floor(10.8) = 30.
		myStyle.fontSize = 20 + Mathf.FloorToInt(Screen.width * .01f);
		myStyle.normal.textColor = Color.green;
		myStyle.hover.textColor = Color.magenta;
		// show a dialog box to inform user what we are doing when necessary.
		GUI.Label(new Rect(screenWidth, screenHeight * 0.25f, screenWidth, screenHeight), LobbyMessage, myStyle);
		// show a back button
		if (GUI.Button(new Rect(0, screenHeight + screenHeight * (0.85f), screenWidth * (0.75f), screenHeight * (0.15f)), "Main menu",myStyle)) {
			LeaveMPGame();
				Application.LoadLevel("Start");

			
	}

	}

		public void BackToMain(){
		LeaveMPGame();
				Application.LoadLevel("Start");
		}

		IEnumerator Wait(float sec)
		{
			print(Time.time);
			yield return new WaitForSeconds(sec);
			print(Time.time);
		}

}
