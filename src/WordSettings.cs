/*
 * Runs the settings screen: language toggles, the remove-ads button and the store hookup. Awake
 * finds each language toggle by name, unticks it and caches it. Start initialises the Soomla store
 * once, restores the saved language and ad flag, shows the ad button when due, and ticks the
 * current language's toggle. Each Set* handler goes through SetLang, which unticks the other
 * toggles, updates the static currentSelectLanguage and saves it.
 */
using UnityEngine;
using UnityEngine.UI ;

using System.Collections.Generic;
using Soomla.Store;

public class WordSettings : MonoBehaviour {

	/// <summary>
	/// Because this is static, store initialisation runs only on the first Start, even when the
	/// scene is reloaded.
	/// </summary>
	private static bool isInit;

	public static int currentSelectLanguage = (int)LanguageEnum.NL;



	/// <summary>
	/// Each key is both the scene object name that Awake looks up and the name that SetLang
	/// accepts.
	/// </summary>
	private Dictionary<string, int> langDict = new Dictionary<string, int> {
		{ "Swedish", (int)LanguageEnum.Swedish },
		{ "English", (int)LanguageEnum.US },
		{ "Dutch", (int)LanguageEnum.NL },
		{ "Danish", (int)LanguageEnum.DK },
		{ "Norwegian", (int)LanguageEnum.NO }
	};
	private Dictionary<string, GameObject> langGameObjects = new Dictionary<string, GameObject>();

	private int showAds =1;

	private GameObject AdButton;

	void Awake(){

		foreach(KeyValuePair<string,int> entry in langDict)  {
			GameObject go = GameObject.Find (entry.Key);

			if(go!=null){
				go.GetComponent<Toggle> ().isOn = false;
				langGameObjects.Add (entry.Key, go);
			}
		}

		AdButton = GameObject.Find( "RemoveAds" );

		if( AdButton == null ){
			Debug.Log ("Unable to find AdButton");
		}
	}

	void Start () {

		if (!isInit) {
			SoomlaStore.Initialize(new GameAssets()); 
			isInit = true;
		}


		PersistData.PlayerData restoreData = PersistData.Load ();

		if (restoreData != null) {

			currentSelectLanguage = restoreData.LangID;

			 	showAds = restoreData.ShowAds;


			// With a save file, the button is shown only after more than five recorded launches
			// while ads are on; without one, it is shown at once.
			if (restoreData.numberOfPlayedTime > 5 && showAds == 1) {
				AdButton.SetActive (true);
				}
		    
			
		} else {
			AdButton.SetActive (true);

		}


		foreach(KeyValuePair<string,int> entry in langDict)  {
			//If found
			if (entry.Value == currentSelectLanguage) {
				// Requires this language's toggle to exist in the scene, because langGameObjects
				// holds only the toggles that Awake found.
				langGameObjects[entry.Key].GetComponent<Toggle> ().isOn = true;
			}
		} 

	}
	
	/// <summary>
	/// Unticks every cached toggle except the one for lang, so that only one language stays
	/// selected.
	/// </summary>
	private void  ClearCheck(string lang){
		
		foreach(KeyValuePair<string,GameObject> entry in langGameObjects)  {

			if (entry.Key != lang) {
				if (entry.Value.GetComponent<Toggle> ().isOn == true) {
					entry.Value.GetComponent<Toggle> ().isOn = false;
				}
			}
		}
	}

	private void SetLang(string lang){

		Debug.Log ("Setting " + lang);

		if (langGameObjects == null)
			return;

		Debug.Log ("Count langgam " + langGameObjects.Count);

		// An unknown name, or a toggle missing from the scene, is ignored and nothing is changed
		// or saved.
		if (langGameObjects.ContainsKey (lang)){
			Debug.Log ("Setting " + lang);

			 
				ClearCheck (lang);
				currentSelectLanguage = langDict [lang];

			// Only langID changes here, but Save writes every static field, so the other values
			// are saved as they currently are.
			PersistData.langID =  currentSelectLanguage;
			PersistData.Save ();

		}

			 
	}

	public void SetSwedish(){
		 if(currentSelectLanguage!=langDict["Swedish"]){
			SetLang("Swedish");
			 
		 }
		 
	}

	public void SetEnglish(){
		 
		 if(currentSelectLanguage!=langDict["English"]){
			SetLang("English");
		 }

	}

	public void SetDutch(){

		 if(currentSelectLanguage!=langDict["Dutch"]){
			SetLang("Dutch");
		 }

	}

	public void SetDanish(){
		 if(currentSelectLanguage!=langDict["Danish"]){
			SetLang("Danish");
		 }
	}
		
	public void SetNorwegian(){
		 if(currentSelectLanguage!=langDict["Norwegian"]){
			SetLang("Norwegian");
		 }
	}

	public void MainMenu(){
		Application.LoadLevel ("Start");
	}
	 

	void OnGUI(){
	 
	}

	void Update () {
	 
	 
	}

	public void RemoveAdsClicked()
	{
		IAPHandler.errorMsg = "Waiting...Connecting to store.";
		if(Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer){

			// A zero balance of the no-ads item starts a purchase; otherwise the item is owned,
			// and the saved ad flag is set to 0 once.
			if  (StoreInventory.GetItemBalance (GameAssets.NO_ADS_LTVG.ItemId) == 0){

				StoreInventory.BuyItem (GameAssets.NO_ADS_LTVG.ItemId, "okokokok");

			}else{
				if(showAds !=0){

				PersistData.showAds = 0;
				showAds = 1;
				PersistData.Save ();

				}
			}
		}
	}

	// Declare a static method
	public static string GetCurrentLanguageString (){

		string resultLang = string.Empty;
		switch (currentSelectLanguage) {
		case (int)LanguageEnum.Swedish:
			resultLang = "Swedish";
						break;
		case (int)LanguageEnum.US:
		
			resultLang = "English";
			break;
		case (int)LanguageEnum.NL:
			
			resultLang = "Dutch";
			break;
		case (int)LanguageEnum.DK:
			
			resultLang = "Danish";
			break;
		case (int)LanguageEnum.NO:
			resultLang = "Norwegian";
			break;
		default:
			
			resultLang = "Unknown";
			break;
		}
 


		return resultLang;
	}
}
