/*
 * A Unity screen that searches a word database using tile, board, start, end and length inputs,
 * and lists each match with its point score. Awake looks up the input and text widgets by
 * GameObject name, and LoadingDb opens the DataService, so a search depends on both having run.
 * Each button click reads the current field text, queries the service and writes the results and
 * timing into the Result and Status texts. Clear empties every field, and ToMainMenu switches to
 * another scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class Lookup : MonoBehaviour {	

	private const string DataBaseFile = "wordtrain.dat";
	private InputField inputTiles;
	private InputField inputBoard;
	private InputField txtStart;
	private InputField txtEnd;   
    private InputField txtLength;

	private Text txtStatus;
    private Text txtResult;	
    /// <summary>
    /// Only LoadingDb assigns this; until it has, the search has no service to query.
    /// </summary>
    private DataService ds;
	
	// Use this for initialization
	void Awake()
	{		
       LoadUIComponents();
    }

    void Start ()
	{
        StartCoroutine("LoadingDb");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadingDb()
	{
        // realtimeSinceStartup keeps counting regardless of Time.timeScale, so the logged duration
        // is wall-clock seconds for constructing the DataService.
        var timeLoadingStart = Time.realtimeSinceStartup;
        ds = new DataService(DataBaseFile);
        var timeLoadingFinished = Time.realtimeSinceStartup;
        Debug.Log("Loading data in " + (timeLoadingFinished - timeLoadingStart));
    }
	
	void LoadUIComponents()
	{
		inputTiles = GameObject.Find("Tiles").GetComponent<InputField>();
		if (inputTiles == null)
		{
			Debug.Log("Unable to find Clock text ");
		}
		
		inputBoard = GameObject.Find("Boards").GetComponent<InputField>();
		if (inputBoard == null)
		{
			Debug.Log("Unable to find inputBoard text ");
		}
        txtLength = GameObject.Find("Length").GetComponent<InputField>();
        if (txtLength == null)
        {
            Debug.Log("Unable to find txtLength text ");
        }

        txtStart = GameObject.Find("Start").GetComponent<InputField>();
        if (txtStart == null)
		{
			Debug.Log("Unable to find Start text ");
		}

        txtEnd = GameObject.Find("End").GetComponent<InputField>();
        if (txtEnd == null)
        {
            Debug.Log("Unable to find txtEnd text ");
        }

        txtResult = GameObject.Find("Result").GetComponentInChildren<Text>();
        if (txtResult == null)
        {
            Debug.Log("Unable to find txtResult text ");
        }

        txtStatus = GameObject.Find("Status").GetComponentInChildren<Text>();
        if (txtStatus == null)
        {
            Debug.Log("Unable to find txtStatus text ");
        }
    }

	public void ToMainMenu()
	{
        Application.LoadLevel("Loading");
	}

    public void SearchButtonClicked()
	{
        // The summed lengths are zero only when all five fields are empty, so a click with no
        // input does nothing.
        if (inputBoard.text.Length + txtEnd.text.Length + txtStart.text.Length + txtLength.text.Length + inputTiles.text.Length == 0)
            return;

        var timeLoadingStart = Time.realtimeSinceStartup;
        string wordFound = string.Empty; 

		// Word founded
		if (inputTiles.text.Length > 0)
		{
            // Every argument is uppercased, including the length text, which is passed as a string
            // rather than parsed. Tiles must be non-empty to reach this query, so filling only the
            // other fields leaves the result and status unchanged.
            var data = ds.GetWordWithTilesAndBoards(inputTiles.text.ToUpper(), inputBoard.text.ToUpper(), txtStart.text.ToUpper(), txtEnd.text.ToUpper(),txtLength.text.ToUpper());
			
			foreach (var d in data)
			{
                // Each match becomes one line of the form "WORD (points)", with points scored from
                // the uppercased word.
                wordFound += d.theword.ToUpper() + " (" + CountPoint(d.theword.ToUpper()) + ")" + Environment.NewLine; 
            }

			var timeLoadingFinished = Time.realtimeSinceStartup;
            // The count comes from the returned collection, and the time covers both the query and
            // the building of the result text.
            txtStatus.text = string.Format("Founded {0} in {1}s",data.Count, (timeLoadingFinished - timeLoadingStart));      
            txtResult.text = wordFound;
        }
    }

    public void ClearButtonClicked()
    {
        txtStart.text = string.Empty;
        txtEnd.text = string.Empty;
        txtLength.text = string.Empty;
        txtStatus.text = string.Empty;
        txtResult.text = string.Empty;
        inputTiles.text = string.Empty;
        inputBoard.text = string.Empty;
    }

    private void SendNotifications(string wordFound)
    {  // just for test
        var ran = new System.Random();
        // Next(1, 1000) gives 1 to 999, which is appended to the notification id and title.
        var randomid = ran.Next(1, 1000);
        Debug.Log("send nof " + wordFound);
        AndroidJavaObject activity = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");
        activity.CallStatic("sendNotification", "WordFounded" + randomid, "Test Title" + randomid, wordFound, 1);
    }

    private int CountPoint(string word)
    {
        // The stored language is compared against LanguageEnum values cast to int. An unmatched
        // language scores 0, and a new provider is created for every word scored.
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                SwedishAlphabetProvider st = new SwedishAlphabetProvider();
                return st.GetPoint(word);
            case (int)LanguageEnum.US:
                EnglishAlphabetProvider et = new EnglishAlphabetProvider();
                return et.GetPoint(word);
            case (int)LanguageEnum.NL:
                DutchAlphabetProvider dt = new DutchAlphabetProvider();
                return dt.GetPoint(word);
            case (int)LanguageEnum.DK:
                DanishAlphabetProvider dat = new DanishAlphabetProvider();
                return dat.GetPoint(word);
            case (int)LanguageEnum.NO:
                NorwegianAlphabetProvider not = new NorwegianAlphabetProvider();
                return not.GetPoint(word);
            default:
                return 0;

        }        

    }
    
}
