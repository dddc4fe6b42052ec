/*
 * Drives the main menu. Some button handlers set the static CurrentMode, and each handler loads
 * its matching scene. Start resets the mode and calls EnableAds. EnableAds loads the saved record,
 * applies its language, counts this launch and saves it back. It then shows the banner when ads
 * are enabled and more than five launches were recorded. Without a valid save file it sets the
 * language to Swedish.
 */
using UnityEngine;
using Soomla.Store;
using System;
using GooglePlayGames;


public class StartUp : MonoBehaviour {

	public Texture2D signOutButton;
	public static GameMode.GameModeEnum CurrentMode;
	private bool checkAds = true;
	// Use this for initialization
	void Start () {
	
		CurrentMode = GameMode.GameModeEnum.Nothing;
		EnableAds ();
	}


	
	// Update is called once per frame
	void Update () {
	}
	public void SinglePlay(){
		CurrentMode=GameMode.GameModeEnum.Solo;
		Application.LoadLevel ("Level");
	}

	public void PraceticePlay(){
		CurrentMode=GameMode.GameModeEnum.Practice;
		Application.LoadLevel ("Level");
	}

	public void Settings(){
 
		Application.LoadLevel ("Settings");
	}

	public void LeaderBoard(){

		MultiplayerController.Instance.TrySignInAndShowLeaderBoard (false);
	}

	public void Help(){
		
		Application.LoadLevel ("Help");
	}

	public void Lookup(){

		Application.LoadLevel ("Lookup");
	}

	public void MultiPlayer(){

		CurrentMode = GameMode.GameModeEnum.Multi;

		MultiplayerController.Instance.ReceivedMsg=String.Empty;

		Application.LoadLevel ("Multiplay");
	}

	void OnGUI(){
	}


	public GameMode.GameModeEnum GetGameMode(){

		return CurrentMode;
	}


	private void EnableAds(){


		PersistData.PlayerData restoreData = PersistData.Load ();

		if (restoreData != null) {

			WordSettings.currentSelectLanguage = restoreData.LangID;

			int playedTime = restoreData.numberOfPlayedTime;

			PersistData.showAds = restoreData.ShowAds;
			// Because Save runs right after this line, the stored launch count rises by one each
			// time this scene starts.
			PersistData.playedTime = playedTime+1;


			PersistData.Save ();

			if ( restoreData.ShowAds != 0) {
				if (restoreData.numberOfPlayedTime > 5) {
                    GoogleMobileAdsScript.bannerView.Show();
				}
			}


		} else {
			WordSettings.currentSelectLanguage = (int)LanguageEnum.Swedish;
		}

	}

	private void IsNeedToHideAds(){
	}
}
