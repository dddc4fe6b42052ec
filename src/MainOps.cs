/*
 * Runs one round of a word-building game scene: the letters of a dealt word are laid out as tiles
 * along the bottom of the screen, and the player taps them into numbered train windows to spell a
 * word. A swipe either submits the word or clears it. Awake loads saved settings, UI references,
 * the language's letter prefabs, the train windows and the word database before Start resets
 * state. Start then deals the first word or sets up a multiplayer match. Each frame, Update drives
 * the countdown, taps and swipes, and a valid word scores points, slides the train forward and
 * deals the next word from currentWordQueue. In multiplayer the first participant by id builds a
 * 100-word queue and broadcasts it, and both sides then exchange "sortedLetters;word;score" status
 * strings; solo levels set a point target from the queue's word statistics.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Multiplayer = GooglePlayGames.BasicApi.Multiplayer;
using System.Threading;

public class MainOps : MonoBehaviour
{
    private Logg logg = Logg.Instance;


    /// <summary>
    /// Database file name handed to DataService in LoadingDb.
    /// </summary>
    const string DataBaseFile = "wordtrain.dat";
    /// <summary>
    /// One template WordObject per alphabet character, built from the language's letter prefabs;
    /// DisplayFirstWord clones tiles from these, and a character with no entry here gets no tile.
    /// </summary>
    Dictionary<char, WordObject> gameObjectDict = new Dictionary<char, WordObject>();
    /// <summary>
    /// Tiles cloned for the current dealt word. isOnShelf is 0 on the ground row at org, 1 placed
    /// in a train window and 2 for the locked first letter; templates use -1. ClearOldWord destroys
    /// and empties this list.
    /// </summary>
    List<WordObject> lstWordGameObjects = new List<WordObject>();
    /// <summary>
    /// Tiles placed on the train in placement order; element 0 is the locked first letter and the
    /// last element is the newest letter, so removals pop from the end and stop at one.
    /// </summary>
    List<WordObject> lstWordOnTop = new List<WordObject>();
    private GameObject[] letters;
    /// <summary>
    /// Clones of the scene objects named "1" to "12", keyed by name; "1" holds the first letter and
    /// the next tile goes to key currentWord.Length+1.
    /// </summary>
    Dictionary<string, GameObject> trainWindowDict = new Dictionary<string, GameObject>();
    DataService ds;
    WordController wc;

    /// <summary>
    /// Dealt words still to play: 10+level words in solo, or the 100 generated or received words in
    /// multiplayer.
    /// </summary>
    Queue<string> currentWordQueue = new Queue<string>();
    /// <summary>
    /// Points still needed in solo, set by SetObjectiveText and reduced per scored word; at zero or
    /// below the clock check calls ShowNextLevel.
    /// </summary>
    int requiredPoints = 1;
    /// <summary>
    /// Running sums over GetGoodWord calls of the minimum, maximum and floored average points of
    /// words makeable from each queued word's tiles; GetRequiredPoints turns them into the target.
    /// </summary>
    private int minPointQueue, maxPointQueue, averPointQueue;

    /// <summary>
    /// Letters currently on the train, starting with the uppercased first letter; taps append and
    /// remove characters.
    /// </summary>
    string currentWord;
    /// <summary>
    /// The dealt word whose letters were turned into tiles.
    /// </summary>
    string currentCorrectWord;
    /// <summary>
    /// Previous submitted word; its last character becomes the start filter for the next random
    /// word.
    /// </summary>
    string lastWord = string.Empty;
    /// <summary>
    /// Previous dealt word, used for hints and for the status message sent to the opponent.
    /// </summary>
    string lastCorrectWord;
    string currentScoreLabel;
    /// <summary>
    /// Set by CheckValidWord only when a valid word earns no points; RefreshWord reads an empty
    /// value as "scored".
    /// </summary>
    string tipword;

    Vector3 v3BottomLeft;
    Vector3 v3TopRight;


    float camWidth;
    float camHeight;
    float numBlock = 6;
    float numbBlockHeight = 6;

    Vector3 currTrainPos;
    Vector3 nextTrainPos;
    Vector3 nextTrainSuccessPos;
    Vector3 currTrain2Pos;
    Vector3 nextTrain2Pos;
    Vector3 nextTrain2SuccessPos;
    Vector3 train1size;
    /// <summary>
    /// Train found by tag in TrainPosition; train2 is a clone of it placed one screen width to the
    /// left.
    /// </summary>
    GameObject train;

    GameObject train2;
    WordObject firstLetterGameObj;
    /// <summary>
    /// The player's words keyed by the sorted letters of the dealt word, one entry per round, e.g.
    /// key "ACT" for value "CAT".
    /// </summary>
    Dictionary<string, string> myCurrentListDict = new Dictionary<string, string>();
    /// <summary>
    /// The opponent's words under the same sorted-letter keys, filled from status messages.
    /// </summary>
    Dictionary<string, string> myOpponentListDict = new Dictionary<string, string>();
    /// <summary>
    /// Sorted-letter keys shown as rows in the scroll views, newest inserted first.
    /// </summary>
    List<string> myWordAndOpp = new List<string>(); 
    List<wordlist> wordHintsList = new List<wordlist>(); 

    bool multiplayerReady;
    string myDisplayName;

    private Rect windowRect = new Rect((Screen.width - 200)/2, (Screen.height-300)/2, (Screen.width/2), (Screen.height/3));
    /// <summary>
    /// Becomes true once the word queue is generated or received; until then the multiplayer clock
    /// does not tick.
    /// </summary>
    private bool IsReadyToPlayMulti = false;
    /// <summary>
    /// Set after the queue has been accepted, so ReceivingWordsForMulti stops treating later
    /// messages as a queue.
    /// </summary>
    private bool receiveQueueMsg = false;
    /// <summary>
    /// Last raw opponent message; DisplayStatus compares against it to skip repeats and
    /// DialogWindow reads the opponent's score from it.
    /// </summary>
    private string statusOthers;
    private bool showDialog=false;
    /// <summary>
    /// Seconds left on the clock; ClearOldRecords cuts it to 180 in multiplayer, and other modes
    /// keep the starting 1800.
    /// </summary>
    private float ElapTime=1800;
    string showTime;
    int currentScore;
    /// <summary>
    /// Saved best score; in multiplayer a higher score overwrites it, is saved and reported.
    /// </summary>
    int intSavedBestScore;
    /// <summary>
    /// Saved level, incremented and persisted by ShowNextLevel; solo queues hold 10+level words.
    /// </summary>
    int level;

    // UI
    private Text Clock, currentScoreText, bestScoreText;
    private Image Flags;
    private Text Hint1, Hint2, Hint3;
    private Text ScrollText1, ScrollText2, ScrollText3;
    private Text LevelText, ObjectiveText, WordsCountDown, PointCountDown;
    private Text Tip;
    private Button Confirm, Level;
    private Sprite[] flagsSprites; 
    private string otherDisplayName;

    /// <summary>
    /// ClearOldRecords runs first, so any leftover tiles and lists are gone before dealing. In
    /// multiplayer only the queue owner deals letters here; the other side deals when the queue
    /// arrives through ReceivingWordsForMulti.
    /// </summary>
    void Start ()
    {
        ClearOldRecords();

        if (StartUp.CurrentMode == GameMode.GameModeEnum.Multi)
        {
            SetupMultiplayerGame();
        }
        else
        {
            InitiateLetters();
            MoveTrainAndLetterForward();
        }
        ShowCurrentLanguage();
    }

    /// <summary>
    /// Resets per-round state and is also called from BackToMainMenu. It writes ScrollText3, so
    /// Awake must already have run LoadButtonAndLabel.
    /// </summary>
    void ClearOldRecords()
    {
        IsReadyToPlayMulti = false;
        receiveQueueMsg = false;
        currentScore = 0;
        // Only the label string is reset; the score text on screen is updated by CheckValidWord.
        currentScoreLabel = string.Format("Score: {0}", currentScore);
        currentWordQueue.Clear();        
        myCurrentListDict.Clear();
        statusOthers = string.Empty;
        ClearOldWord();
        ScrollText3.text = string.Empty;
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Multi)
        {
            ElapTime = 180;
        }
    }

    /// <summary>
    /// DisplayFirstWord must run first, because MoveFirstLetter searches the tiles it adds to
    /// lstWordGameObjects.
    /// </summary>
    private void InitiateLetters()
    {
        DisplayFirstWord();
        MoveFirstLetter();
    }

    /// <summary>
    /// Picks the flag sprite whose name matches the selected language and stops at the first match;
    /// with no match the Flag image keeps its current sprite.
    /// </summary>
    void ShowCurrentLanguage()
    {
        foreach (var f in flagsSprites)
        {
            if (f.name == "se" && WordSettings.currentSelectLanguage == (int)LanguageEnum.Swedish)
            {
                Flags.GetComponent<Image>().sprite = f;
                break;
            }
            else if (f.name == "us" && WordSettings.currentSelectLanguage == (int)LanguageEnum.US)
            {
                Flags.GetComponent<Image>().sprite = f;
                break;
            }
            else if (f.name == "nl" && WordSettings.currentSelectLanguage == (int)LanguageEnum.NL)
            {
                Flags.GetComponent<Image>().sprite = f;
                break;
            }
            else if (f.name == "dk" && WordSettings.currentSelectLanguage == (int)LanguageEnum.DK)
            {
                Flags.GetComponent<Image>().sprite = f;
                break;
            }
            else if (f.name == "no" && WordSettings.currentSelectLanguage == (int)LanguageEnum.NO)
            {
                Flags.GetComponent<Image>().sprite = f;
                break;
            }
        }
    }

    void TrainPosition()
    {
        train = GameObject.FindGameObjectWithTag("train");
        if (train == null)
        {
            Debug.Log("Unable to find train gameobject");
            return;
        }

        // Width of the orthographic view in world units, e.g. size 5 and aspect 16/9 give 2*5*1.78
        // ≈ 17.8.
        float trainLength = 2f * Camera.main.orthographicSize * Camera.main.aspect;
        train1size = train.GetComponent<SpriteRenderer>().bounds.size;
        currTrainPos = train.transform.position;
        // A 1-unit nudge right, used for the shake after a rejected word.
        nextTrainPos = new Vector3(currTrainPos.x + 1, currTrainPos.y, currTrainPos.z);
        nextTrainSuccessPos = new Vector3(currTrainPos.x + trainLength, currTrainPos.y, currTrainPos.z);

        // The clone starts one screen to the left, so the same one-screen slide that pushes train
        // out brings train2 into view.
        train2 = Instantiate(train);
        train2.transform.position = new Vector3(currTrainPos.x - trainLength, currTrainPos.y, currTrainPos.z);
        nextTrain2SuccessPos = new Vector3(train2.transform.position.x + trainLength, currTrainPos.y, currTrainPos.z);
        currTrain2Pos = train2.transform.position;
        nextTrain2Pos = new Vector3(currTrain2Pos.x + 1, currTrain2Pos.y, currTrain2Pos.z);
    }

    /// <summary>
    /// Coroutine that lerps a transform over time seconds. rate is 1/time, so with time 0.6 at 60
    /// fps each frame adds about 0.028 and the move takes about 36 frames. Vector3.Lerp clamps t,
    /// so an overshooting final step still lands exactly on endPos.
    /// </summary>
    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0f;
        var rate = 1f / time;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

    /// <summary>
    /// Input and message handling run only while time remains. CheckingElapTime runs every frame,
    /// so the end-of-game dialog can still appear after the clock hits zero. In practice mode the
    /// clock never ticks, so input stays live.
    /// </summary>
    void Update ()
    {
        if (ElapTime > 0f)
        {
            StartCoroutine("ReceivingWordsForMulti");
            StartCoroutine("DisplayStatus");
            ProcessTouchLetter();
            ProcessSwipe();
        }
        CheckingElapTime();
    }

    /// <summary>
    /// Returns false without ticking in practice mode, idle mode, or multiplayer before the queue
    /// is ready. After time runs out, a met target advances the level, and otherwise the Confirm
    /// dialog opens once; Confirm.enabled is the flag that stops it being rebuilt every frame.
    /// While time runs, the clock shows the ceiling of the remaining seconds, e.g. 179.2 shows
    /// "180".
    /// </summary>
    private bool CheckingElapTime()
    {
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Practice)
        {
            return false;
        }
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Nothing)
        {
            return false;
        }
        if (!IsReadyToPlayMulti && (StartUp.CurrentMode == GameMode.GameModeEnum.Multi))
        {
            return false;
        }

        if (ElapTime <= 0f)
        {
            if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo || StartUp.CurrentMode == GameMode.GameModeEnum.Multi)
            {
                if (requiredPoints <= 0)
                {
                    ShowNextLevel();
                    return true;
                }
                if (!Confirm.enabled)
                {
                    DialogWindow();
                }
            }
        }
        else 
        {
            ElapTime -= Time.deltaTime;
            showTime = string.Format("{0}", Mathf.CeilToInt(ElapTime));
            Clock.text = showTime;
            if (requiredPoints <= 0)
            {
                ShowNextLevel();
            }
            // In solo, an empty queue with points still owed ends the round early with the failure
            // dialog.
            if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo && currentWordQueue.Count == 0)
            {
                if (requiredPoints > 0)
                {
                    if (!Confirm.enabled)
                    {
                        DialogWindow();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Persists the raised level and reloads the "wordse" scene, so the next Awake reads it and
    /// solo deals a queue one word longer.
    /// </summary>
    private void ShowNextLevel()
    {
        level++;
        PersistData.Level = level;
        PersistData.Save();
        Application.LoadLevel("wordse");
    }

    /// <summary>
    /// Any non-empty message is tried as a queue; on success this deals letters, starts the game
    /// and sets receiveQueueMsg so later messages skip this path.
    /// </summary>
    bool ReceivingWordsForMulti()
    {
        if (receiveQueueMsg)
        {
            return false;
        }
        string receivedMsg = MultiplayerController.Instance.ReceivedMsg;

        if (!string.IsNullOrEmpty(receivedMsg))
        {
            if (GetQueueFromOthers() == false)
            {
                return false;
            }
            InitiateLetters();
            MoveTrainAndLetterForward();
            receiveQueueMsg = true;
            IsReadyToPlayMulti = true;
            statusOthers = string.Empty;
        }
        return true;
    }

    /// <summary>
    /// Only runs in a connected multiplayer room. Messages over 200 characters are ignored here,
    /// and a case-insensitive match with the last processed message lets the same pending message
    /// be read every frame but handled once.
    /// </summary>
    bool DisplayStatus()
    {
        if (IsConnectedToMultiPlay() == false)
        {
            return false;
        }

        if (MultiplayerController.Instance.ReceivedMsg.Length > 200)
        {
            return false;
        }

        if (string.Compare(statusOthers, MultiplayerController.Instance.ReceivedMsg, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return false;
        }
        else
        {
            statusOthers = MultiplayerController.Instance.ReceivedMsg;
            logg.WriteToLog("Received "+statusOthers);
            // Status format from SendMyUpdate is "sortedLetters;word;score", e.g. "ACT;CAT;5"
            // records opponent word CAT under key ACT and shows 5 beside the opponent's name.
            string[] strStatusOthers = statusOthers.Split(';');
            if (strStatusOthers.Length > 2)
            {
                // A key the player has not played yet is added as a row. For a key the player
                // already played, the opponent's word is stored only when it differs from the
                // player's.
                if (!myCurrentListDict.ContainsKey(strStatusOthers[0]))
                {
                    if (!myWordAndOpp.Contains(strStatusOthers[0]))
                    {
                        myWordAndOpp.Insert(0, strStatusOthers[0]);
                    }

                    myOpponentListDict[strStatusOthers[0]] = strStatusOthers[1];
                }
                else
                {
                    if (myCurrentListDict[strStatusOthers[0]] != strStatusOthers[1])
                    {
                        myOpponentListDict[strStatusOthers[0]] = strStatusOthers[1];
                    }
                }
                UpdateListScrollView();
                Hint3.text = otherDisplayName + "(" + strStatusOthers[2] + ")";
            } else if (statusOthers.Contains("OppName"))
            {
                otherDisplayName = statusOthers.Split(':')[0];
                Hint3.text = otherDisplayName;
            }
            return true;
        }
    }

    string ParseStatusOther()
    {

        return string.Empty;
    }
    /// <summary>
    /// SwipeDetector.mMessageIndex codes: 2 submits the word, 1 clears placed letters, and 4 is
    /// reset with no action. Each handled code is reset to 0, so one swipe acts once.
    /// </summary>
    void ProcessSwipe()
    {
        if (SwipeDetector.mMessageIndex == 2)
        {
            SwipeDetector.mMessageIndex = 0;
            StartCoroutine("CheckAndRefreshWord");
        }
        if (SwipeDetector.mMessageIndex == 4)
        {
            SwipeDetector.mMessageIndex = 0;
        }
        if (SwipeDetector.mMessageIndex == 1)
        {
            SwipeDetector.mMessageIndex = 0;
            MoveBackLetters();
        }
    }

    /// <summary>
    /// A valid word shows tipword (empty when it scored), rebuilds the lists, deals the next word
    /// and slides the train. A rejected word shakes the train, and the message says "too short" for
    /// fewer than 3 letters.
    /// </summary>
    void CheckAndRefreshWord()
    {
        if (CheckValidWord())
        {
            Tip.text = tipword;
            UpdateListScrollView();
            RefreshWord();
            MoveTrainAndLetterForward();
        } 
        else
        {
            MoveTrainAndLetterBack();
            if (currentWord.Length < 3)
            {
                Tip.text = string.Format("{0} is too short. Min 3 letters.", currentWord);
            } else
            {
            Tip.text = string.Format("{0} is not a valid word.", currentWord);
            }
            
        }
    }

    /// <summary>
    /// Both trains slide one screen width right over 0.6 s, always from their stored start
    /// positions. Only the first tile in state 2 moves with them, by one train sprite width. That
    /// is the amount MoveFirstLetter subtracted, so it ends on window 1's spot.
    /// </summary>
    void MoveTrainAndLetterForward()
    {
        StartCoroutine(MoveObject(train.transform, currTrainPos, nextTrainSuccessPos, 0.6f));
        StartCoroutine(MoveObject(train2.transform, currTrain2Pos, nextTrain2SuccessPos, 0.6f));
        foreach (WordObject wo in lstWordGameObjects)
        {
            if (wo.isOnShelf == 2)
            {
                Vector3 toPoint = new Vector3(wo.des.x + (train1size.x), wo.des.y, wo.des.z);
                StartCoroutine(MoveObject(wo.gameObj.transform, wo.des, toPoint, 0.6f));
                break;
            }
        }
    }
    
     /// <summary>
     /// Starts the outward and return lerps together for each train and each tile on the train.
     /// Placed tiles (1) move from des and the locked tile (2) from des plus the train width.
     /// </summary>
     void MoveTrainAndLetterBack()
    {
        StartCoroutine(MoveObject(train.transform, currTrainPos, nextTrainPos, 0.6f));
        StartCoroutine(MoveObject(train.transform, nextTrainPos, currTrainPos, 0.6f));
        StartCoroutine(MoveObject(train2.transform, currTrain2Pos, nextTrain2Pos, 0.6f));
        StartCoroutine(MoveObject(train2.transform, nextTrain2Pos, currTrain2Pos, 0.6f));

        foreach (WordObject wo in lstWordGameObjects)
        {
            if (wo.isOnShelf == 1)
            {
                Vector3 toPoint = new Vector3(wo.des.x, wo.des.y, wo.des.z);
                Vector3 toPoint2 = new Vector3(wo.des.x+1, wo.des.y, wo.des.z);
                StartCoroutine(MoveObject(wo.gameObj.transform, toPoint, toPoint2,0.6f));
                StartCoroutine(MoveObject(wo.gameObj.transform, toPoint2,toPoint, 0.6f));
            } else if (wo.isOnShelf == 2)
            {
                Vector3 toPoint = new Vector3(wo.des.x + (train1size.x), wo.des.y, wo.des.z);
                Vector3 toPoint2 = new Vector3(wo.des.x + 1 + (train1size.x), wo.des.y, wo.des.z);
                StartCoroutine(MoveObject(wo.gameObj.transform, toPoint, toPoint2, 0.6f));
                StartCoroutine(MoveObject(wo.gameObj.transform, toPoint2,toPoint, 0.6f));
            }
        }      
    }

    /// <summary>
    /// Rebuilds the three columns row by row from myWordAndOpp: the letters key, the player's word
    /// with points, and the opponent's word with points. A missing entry writes "." so the rows
    /// stay aligned across columns.
    /// </summary>
    void UpdateListScrollView()
    {
        ScrollText2.text = string.Empty;
        ScrollText1.text = string.Empty;
        ScrollText3.text = string.Empty;
        string strOppDefault = ".";
        Hint1.text = "Letters";
        if (Hint2.text == string.Empty)
        {
            Hint2.text = "Your Words";
        }

        foreach (string str in myWordAndOpp)
        {
            ScrollText1.text += str + System.Environment.NewLine;
            if (myOpponentListDict.ContainsKey(str))
            {
                ScrollText3.text += myOpponentListDict[str] + "(" + CountPoint(myOpponentListDict[str]) + ")" + System.Environment.NewLine;
            }
            else
            {

                ScrollText3.text += strOppDefault + System.Environment.NewLine;
            }

            if (myCurrentListDict.ContainsKey(str))
            {
                ScrollText2.text += myCurrentListDict[str] + "(" + CountPoint(myCurrentListDict[str]) + ")" + System.Environment.NewLine;
            }
            else
            {
                ScrollText2.text += strOppDefault + System.Environment.NewLine;
            }

        }
        // In practice and solo the third column holds GetWordsHint's alternatives rather than an
        // opponent's words.
        if ((StartUp.CurrentMode == GameMode.GameModeEnum.Practice)||
            (StartUp.CurrentMode == GameMode.GameModeEnum.Solo))
        {
            Hint2.text = "Your Words";
            Hint3.text = "Other choice";
        }
    }

    /// <summary>
    /// Builds a fresh provider for the selected language on every call; a language value not listed
    /// returns 0.
    /// </summary>
    int CountPoint(string word)
    {
        int point = 0;
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                var swle = new SwedishAlphabetProvider();
                point = swle.GetPoint(word);
                break;
            case (int)LanguageEnum.US:
                var eng = new EnglishAlphabetProvider();
                point = eng.GetPoint(word);
                break;
            case (int)LanguageEnum.NL:
                var nl = new DutchAlphabetProvider();
                point = nl.GetPoint(word);
                break;
            case (int)LanguageEnum.DK:
                var da = new DanishAlphabetProvider();
                point = da.GetPoint(word);
                break;
            case (int)LanguageEnum.NO:
                var no = new NorwegianAlphabetProvider();
                point = no.GetPoint(word);
                break;
        }

        return point;
    }

    /// <summary>
    /// Consumes WordController.wordTouch, finding the tile by exact position equality with the
    /// touched object. A ground tile (0) moves into the next window, and tapping any placed tile
    /// (1) removes the most recently placed tile, not the tapped one.
    /// </summary>
    void ProcessTouchLetter()
    {
        if (WordController.wordTouch != null)
        {
            Tip.text = string.Empty;
            char theChar = GetLettersFromString(WordController.wordTouch.name.ToUpper());
            Vector3 currPos = WordController.wordTouch.gameObject.transform.position;
            GameObject currObj = WordController.wordTouch.gameObject; 
            foreach (WordObject wo in lstWordGameObjects)
            {
                if (wo.gameObj.transform.position == currObj.transform.position)
                {
                    if (wo.isOnShelf == 0)
                    {
                        // Picks the next window key, e.g. currentWord "C" gives window "2" and
                        // "CA" gives "3".
                        int iTemp = (string.IsNullOrEmpty(currentWord))?0:currentWord.Length+1;
                        GameObject window = trainWindowDict[(iTemp).ToString()];
                        if (window == null)
                        {
                            Debug.Log("Unable to find " +iTemp);
                            return;
                        }

                        Vector2 offSet = window.GetComponent<BoxCollider2D>().offset;

                        // Target is the window position plus its collider offset, scaled by the
                        // train's scale, at z 5.
                        wo.des = new Vector3((window.transform.position.x + offSet.x) * train.transform.localScale.x,
                           (window.transform.position.y + offSet.y) * train.transform.localScale.y, 5);


                        float trx = train.transform.localScale.x;
                        float tryy = train.transform.localScale.y;

                        wo.gameObj.transform.position = wo.des;

                        wo.gameObj.transform.localScale = new Vector3(trx, tryy, 0f);
                        wo.isOnShelf = 1;

                        currentWord = currentWord+ theChar;
                        lstWordOnTop.Add(wo);
                        break;
                    }
                    else if (wo.isOnShelf == 1)
                    {
                        Tip.text = string.Empty;
                        // If the newest tile is the locked first letter, nothing is removed.
                        WordObject tempOn = lstWordOnTop[lstWordOnTop.Count - 1];
                        if (tempOn.isOnShelf == 2)
                        {
                            return;
                        }
                        tempOn.gameObj.transform.position = tempOn.org;

                        if (!string.IsNullOrEmpty(currentWord))
                        {
                            currentWord = currentWord.Remove(currentWord.Length - 1);
                        }

                        tempOn.isOnShelf = 0;

                        // Restores the ground-row size used in DisplayFirstWord, e.g. camWidth 10
                        // gives 10/6.48 ≈ 1.54.
                        float xx = camWidth / (numBlock * 1.08f);
                        float yy = camHeight / (numbBlockHeight * 1.92f);
                        tempOn.gameObj.transform.localScale = new Vector3(xx, yy, 0f);
                        lstWordOnTop.RemoveAt(lstWordOnTop.Count - 1);

                        break;
                    }
                }
            }
            WordController.wordTouch = null;
        }
    }
    /// <summary>
    /// Letter prefabs named "1a" and "2o" map to Æ and Ø; any other name gives its first character.
    /// Callers pass an uppercased name, so the "1A"/"2O" checks match.
    /// </summary>
    private char GetLettersFromString(string InputWord)
    {
        if (InputWord.ToUpper().Contains("1A"))
        {
            return 'Æ';
        }
        else if (InputWord.ToUpper().Contains("2O"))
        {
            return 'Ø';
        }
        else
        {
            return InputWord[0];
        }

    }

    public void MoveBackLetters()
    {
        StartCoroutine("AsyncMoveBackLetters");
    }

    /// <summary>
    /// Returns placed tiles to their ground positions, newest first, until only the locked first
    /// letter remains. The tip lists the letters after the first, e.g. "CAT" gives "Cleared AT".
    /// </summary>
    private void AsyncMoveBackLetters()
    {
        if (lstWordOnTop.Count <= 1)
        {
            return;
        }

        Tip.text = String.Format("Cleared {0}", currentWord.Substring(1));
             

        while (lstWordOnTop.Count > 1)
        {
            WordObject tempOn = lstWordOnTop[lstWordOnTop.Count - 1];
            if (tempOn.isOnShelf == 2)
            {
                return;
            }
            tempOn.gameObj.transform.position = tempOn.org;

            if (!string.IsNullOrEmpty(currentWord))
            {
                currentWord = currentWord.Remove(currentWord.Length - 1);
            }

            tempOn.isOnShelf = 0;

            float xx = camWidth / (numBlock * 1.08f);
            float yy = camHeight / (numbBlockHeight * 1.92f);
            tempOn.gameObj.transform.localScale = new Vector3(xx, yy, 0f);
            lstWordOnTop.RemoveAt(lstWordOnTop.Count - 1);
        }
    }

    /// <summary>
    /// Order matters: GetSetScore sets the language and level before LoadButtonAndLabel shows the
    /// best score and LoadResources picks prefabs. LoadButtonAndLabel must also precede
    /// DisplayLevel, which uses the Level button.
    /// </summary>
    void Awake ()
    {
        Screen.sleepTimeout = 200;
        GetSetScore();
        LoadButtonAndLabel();
        DisplayLevel();
        LoadResources();
        LoadTrainWindow();
        LoadingDb();
        wc = new WordController();
        TrainPosition();        
    }

    /// <summary>
    /// The level button appears only in solo; it starts hidden in LoadButtonAndLabel.
    /// </summary>
    void DisplayLevel()
    {
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo)
        {
            Level.gameObject.SetActive(true);
        }
    }

    public void HideLevelButton()
    {
        Debug.Log("Hide level");
        Level.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up each UI element by scene name. Confirm starts disabled and hidden because its
    /// enabled flag marks the end dialog as shown. Level starts hidden until DisplayLevel decides.
    /// </summary>
    void LoadButtonAndLabel()
    {
        Clock = GameObject.Find("Clock").GetComponent<Text>();
        if (Clock == null)
        {
            logg.WriteToLog("Unable to find Clock text " );
        }

        currentScoreText = GameObject.Find("Score").GetComponent<Text>();
        if (currentScoreText == null)
        {
            logg.WriteToLog("Unable to find currentScoreText text ");
        }

        bestScoreText = GameObject.Find("BestScore").GetComponent<Text>();
        if (bestScoreText == null)
        {
            logg.WriteToLog("Unable to find bestScoreText text ");
        } else
        {
            // Multiplayer shows the saved best here; solo later replaces this text with the
            // required points.
            if (StartUp.CurrentMode == GameMode.GameModeEnum.Multi)
            {
                bestScoreText.text = String.Format("Best: {0}", intSavedBestScore);
            }
        }

        Flags = GameObject.Find("Flag").GetComponent<Image>();
        if (Flags == null)
        {
            logg.WriteToLog("Unable to find bestScoreText text ");
        }

        Hint1 = GameObject.Find("Hint1").GetComponent<Text>();
        if (Hint1 == null)
        {
            logg.WriteToLog("Unable to find Hint1 text ");
        }
        Hint2 = GameObject.Find("Hint2").GetComponent<Text>();
        if (Hint2 == null)
        {
            logg.WriteToLog("Unable to find Hint2 text ");
        }
        Hint3 = GameObject.Find("Hint3").GetComponent<Text>();
        if (Hint3 == null)
        {
            logg.WriteToLog("Unable to find Hint3 text ");
        }
        Tip = GameObject.Find("Tip").GetComponent<Text>();
        if (Tip == null)
        {
            logg.WriteToLog("Unable to find Tip text ");
        }
        ScrollText1 = GameObject.Find("ScrollView1Text").GetComponent<Text>();
        if (ScrollText1 == null)
        {
            logg.WriteToLog("Unable to find ScrollText1 text ");
        }
        ScrollText2 = GameObject.Find("ScrollView2Text").GetComponent<Text>();
        if (ScrollText2 == null)
        {
            logg.WriteToLog("Unable to find ScrollText2 text ");
        }
        ScrollText3 = GameObject.Find("ScrollView3Text").GetComponent<Text>();
        if (ScrollText3 == null)
        {
            logg.WriteToLog("Unable to find ScrollText3 text ");
        }

        // Flag sprites are matched by name in ShowCurrentLanguage.
        flagsSprites = Resources.LoadAll<Sprite>("Flags");

        Confirm = GameObject.Find("Confirm").GetComponent<Button>();
        if (Confirm == null)
        {
            logg.WriteToLog("Unable to find Confirm button ");
        }
        else
        {
            Confirm.enabled = false;
            Confirm.gameObject.SetActive(false);
        }

        Level = GameObject.Find("Level").GetComponent<Button>();
        if (Level == null)
        {
            logg.WriteToLog("Unable to find Level button ");
        }
        else
        {
            Level.enabled = true;
            Level.gameObject.SetActive(false);
        }

        WordsCountDown = GameObject.Find("WordsCountDown").GetComponent<Text>();
        if (WordsCountDown == null)
        {
            logg.WriteToLog("Unable to find WordsCountDown text ");
        }

        PointCountDown = GameObject.Find("PointsCountDown").GetComponent<Text>();
        if (PointCountDown == null)
        {
            logg.WriteToLog("Unable to find PointCountDown text ");
        }
    }

    /// <summary>
    /// Clones the windows named "1" to "12" in order; the first missing name stops the loop,
    /// leaving that key and later ones absent.
    /// </summary>
    void LoadTrainWindow()
    {
        List<string> lstName = new List<string>
        {
            "1","2","3","4","5","6","7","8","9","10","11","12"
        };

        foreach (string str in lstName)
        {
            var go = GameObject.Find(str);
            if (go == null)
            {
                Debug.Log("Unable to find " + str);
                return;
            }

            GameObject x = Instantiate(go);
            x.transform.position = go.transform.position;
            trainWindowDict.Add(str, x);
        }
    }

    /// <summary>
    /// With no saved player, the language stays as set, the best score stays 0 and the level stays
    /// 0.
    /// </summary>
    void GetSetScore()
    {
        var player = PersistData.Load();
        if (player != null)
        {
            WordSettings.currentSelectLanguage = player.LangID;
            intSavedBestScore = PersistData.GetScore();
            level = PersistData.Level;
        }
    }

    /// <summary>
    /// Danish and Norwegian prefabs go through the Danish-alphabet matcher, which knows the
    /// "1a"/"2o" names; the other languages use the Swedish alphabet.
    /// </summary>
    private void LoadResources()
    {
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                letters = Resources.LoadAll<GameObject>("Prefabs/Letters/se");
                logg.WriteToLog("Count "+letters.Length);
                LoadFromPrefabsSwedishEnglish();
                break;
            case (int)LanguageEnum.US:
                letters = Resources.LoadAll<GameObject>("Prefabs/Letters/us");
                logg.WriteToLog("Count " + letters.Length);
                LoadFromPrefabsSwedishEnglish();
                break;
            case (int)LanguageEnum.NL:
                letters = Resources.LoadAll<GameObject>("Prefabs/Letters/nl"); 
                logg.WriteToLog("Count " + letters.Length);
                LoadFromPrefabsSwedishEnglish();
                break;
            case (int)LanguageEnum.DK:
                letters = Resources.LoadAll<GameObject>("Prefabs/Letters/dk");
                logg.WriteToLog("Count " + letters.Length);
                LoadFromPrefabsNorwegianDanish();
                break;
            case (int)LanguageEnum.NO:
                letters = Resources.LoadAll<GameObject>("Prefabs/Letters/no");
                logg.WriteToLog("Count " + letters.Length);
                LoadFromPrefabsNorwegianDanish();
                break;
        }
    }

    /// <summary>
    /// For each prefab, the first alphabet character equal to its uppercased name claims it, and an
    /// already claimed character is never replaced. Æ and Ø come from the prefabs named "1a" and
    /// "2o".
    /// </summary>
    private void LoadFromPrefabsNorwegianDanish()
    {
        Debug.Log("Loadding Danish or Norwegian");
        gameObjectDict.Clear();
        var danishAlphabet = new DanishAlphabetProvider();
        foreach (var go in letters)
        {
            foreach (char c in danishAlphabet.GetDanishAlphabet())
            {
                if ((go.name.ToUpper().StartsWith(c.ToString())) &&
                    (!gameObjectDict.ContainsKey(c)) &&
                    (go.gameObject.name.ToUpper() == c.ToString())
                    )
                {
                    logg.WriteToLog(c.ToString());
                    var wObj = new WordObject();
                    wObj.gameObj = go;
                    wObj.theChar = c;
                    wObj.isOnShelf = -1;
                    gameObjectDict.Add(c, wObj);
                    break;
                }
                else if ((c == 'Æ') && (!gameObjectDict.ContainsKey(c)) && (go.gameObject.name == "1a"))
                {
                    var wObj = new WordObject();
                    wObj.gameObj = go;
                    wObj.theChar = c;
                    wObj.isOnShelf = -1;
                    gameObjectDict.Add(c, wObj);
                    break;
                }
                else if ((c == 'Ø') && (!gameObjectDict.ContainsKey(c)) && (go.gameObject.name == "2o"))
                {
                    var wObj = new WordObject();
                    wObj.gameObj = go;
                    wObj.theChar = c;
                    wObj.isOnShelf = -1;
                    gameObjectDict.Add(c, wObj);
                    break;
                }
            }
        }
        logg.WriteToLog("Loaded Dan/Norwegian"+gameObjectDict.Count);
    }

    /// <summary>
    /// Only prefabs whose uppercased name is exactly one alphabet character become templates.
    /// </summary>
    private void LoadFromPrefabsSwedishEnglish()
    {
        Debug.Log("Loadding Swedish or English");
        gameObjectDict.Clear();
        var swedishAlphabet = new SwedishAlphabetProvider();
        foreach (var go in letters)
        {
            foreach (char c in swedishAlphabet.GetSwedishAlphabet())
            {
                if ((go.name.ToUpper().StartsWith(c.ToString())) &&
                    (!gameObjectDict.ContainsKey(c)) &&
                    (go.gameObject.name.ToUpper() == c.ToString())
                    )
                {
                    logg.WriteToLog(c.ToString());
                    var wObj = new WordObject();
                    wObj.gameObj = go;
                    wObj.theChar = c;
                    wObj.isOnShelf = -1;
                    gameObjectDict.Add(c, wObj);
                    break;
                }
            }
        }
        logg.WriteToLog("Loaded Eng/Swedish" + gameObjectDict.Count);
    }

    /// <summary>
    /// Measures DataService construction time with realtimeSinceStartup and logs it.
    /// </summary>
    private void LoadingDb()
    {
        // Data loading
        float ticks0 = Time.realtimeSinceStartup;
        ds = new DataService(DataBaseFile);
        float ticks1 = Time.realtimeSinceStartup;
        logg.WriteToLog("Loading data in "+(ticks1-ticks0));
    }

    /// <summary>
    /// Uses the last character of the previous word as the filter, e.g. "CAT" gives "T"; an empty
    /// previous word passes an empty filter.
    /// </summary>
    wordlist GetRandomWord(string startWith)
    {
        string str = string.Empty;
        if (!string.IsNullOrEmpty(startWith))
        {
            str = string.Format("{0}", startWith[startWith.Length - 1]);
        }        

        return ds.GetRandomWord(str);
    }

    /// <summary>
    /// Up to 10 draws: each random word is checked for the words makeable from its tiles that start
    /// with its first letter. A single result means a redraw; otherwise the min, max and floored
    /// average points are added to the running sums and the loop stops. If all 10 draws give one
    /// result, the last word is returned and the sums are unchanged.
    /// </summary>
    wordlist GetGoodWord(string startWith)
    {
        string str = string.Empty;
        if (!string.IsNullOrEmpty(startWith))
        {
            str = string.Format("{0}", startWith[startWith.Length - 1]);
        }
        int out_break = 10;
        wordlist w = new wordlist();
        while (out_break > 0) 
        {
            out_break -= 1;
            w = ds.GetRandomWord(str);
            List<wordlist> wl = ds.GetWordWithTiles(w.theword,w.theword[0].ToString());
            if (wl.Count == 1)
            {
                continue;
            }
            int maxP = CountPoint(wl[0].theword);
            int minP = CountPoint(wl[0].theword);
            float ave = 0;
            foreach (wordlist wlw in wl)
            {
                // Worked example: results worth 4, 6 and 8 give min 4, max 8 and a floored average
                // of 6.
                maxP = (maxP) > CountPoint(wlw.theword) ? maxP : CountPoint(wlw.theword);
                minP = (minP) < CountPoint(wlw.theword) ? minP : CountPoint(wlw.theword);
                ave += CountPoint(wlw.theword);
            }
            logg.WriteToLog(string.Format("Min {0} Average {1} Max {2} Count {3}", minP, Math.Floor(ave / wl.Count), maxP, out_break));
            minPointQueue += minP;
            maxPointQueue += maxP;
            averPointQueue += Mathf.FloorToInt((ave / wl.Count));
            if (wl.Count > 0)
            {
                break;
            }
        }
        return w;
    }

    /// <summary>
    /// Takes the next queued word. In solo with an empty queue, it builds 10+level words, all
    /// filtered by the same lastWord, then sets the objective. Other modes draw one random word.
    /// The word's letters are then cloned as tiles in sorted order.
    /// </summary>
    public void DisplayFirstWord()
    {
        if (currentWordQueue.Count > 0)
        {
            currentCorrectWord = currentWordQueue.Dequeue();
        } else
        {
            // For Solo Mode
            if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo)
            {
                minPointQueue=maxPointQueue= averPointQueue = 0;
                for (int i = 0; i < 10+level; i++)
                {
                    wordlist w = GetGoodWord(lastWord);
                    currentCorrectWord = w.theword;
                    currentWordQueue.Enqueue(w.theword );
                }
                currentCorrectWord = currentWordQueue.Dequeue();
                logg.WriteToLog(string.Format("Min {0} aver {1} max {2}",minPointQueue,averPointQueue, maxPointQueue));
                SetObjectiveText();
            }
            else
            {
                wordlist w = GetRandomWord(lastWord);
                currentCorrectWord = w.theword;
            }
           
        }
        
        Vector3 v3BL = new Vector3(0, 0, -10f);
        v3BottomLeft = Camera.main.ViewportToWorldPoint(v3BL);

        Vector3 v3TR = new Vector3(1f, 1f, -10f);
        v3TopRight = Camera.main.ViewportToWorldPoint(v3TR);

        camWidth = v3TopRight.x - v3BottomLeft.x;
        camHeight = v3TopRight.y - v3BottomLeft.y;
        float xSpace = camWidth / (numBlock);
        float ySpace = camHeight / (numBlock);
        int iCountingTemp = 0;

        foreach (char ch in SortedLetters(currentCorrectWord))
        {
            if (gameObjectDict.ContainsKey(ch))
            {
                var wObj = new WordObject();
                wObj.gameObj = Instantiate(gameObjectDict[ch].gameObj);
 
                float xx = camWidth / (numBlock * 1.08f);
                float yy = camHeight / (numbBlockHeight * 1.92f);
                wObj.gameObj.transform.localScale = new Vector3(xx, yy, 0f);

                // Six tiles per row: column is the index mod 6 and row is the index div 6, with
                // rows half a ySpace apart. E.g. xSpace 2 puts tile 7 at column 1, x = left + 1 +
                // 2, one half-row above tile 0.
                float xPos = (v3BottomLeft.x + (xSpace / 2)) + (xSpace * (iCountingTemp % numBlock));
                float yPos = (v3BottomLeft.y + ySpace) + (((iCountingTemp++) / 6) * ySpace * 0.5f);
                wObj.gameObj.transform.position = new Vector3(xPos, yPos, 10f);
                
                wObj.org = wObj.gameObj.transform.position;
                wObj.isOnShelf = 0;
                wObj.theChar = ch;
                lstWordGameObjects.Add(wObj);
            }

        }
    }

    /// <summary>
    /// Fills the Level button's "LevelNumber" and "Objective" children and computes requiredPoints.
    /// The word count is read after the first word was dequeued, e.g. level 2 queues 12 words and
    /// shows 11.
    /// </summary>
    void SetObjectiveText()
    {
        Text[] texts = Level.GetComponentsInChildren<Text>();
        Debug.Log("textL count "+ texts.Length);
        foreach (Text t in texts)
        {
            if (t.name == "LevelNumber")
            {
                Debug.Log(string.Format("Level {0}",level));
                t.text = string.Format("Level {0}", level);
            }
            if (t.name == "Objective")
            {
                requiredPoints = GetRequiredPoints();
                t.text = string.Format("Objective: Collect {0} points of {1} words in {2} seconds", requiredPoints, currentWordQueue.Count, ElapTime);
                string sPoint = string.Format("Req. Points: {0}", requiredPoints);
                Debug.Log(sPoint);
                bestScoreText.text = sPoint;
            }
        }
    }
    /// <summary>
    /// Finds the first tile whose character equals the dealt word's first character and puts it in
    /// window "1", shifted left by one train sprite width. It is marked as the locked letter (2)
    /// and seeds currentWord and lstWordOnTop.
    /// </summary>
    public void MoveFirstLetter()
    {
        Assets.Scripts.DebugUtils.Assert(lstWordGameObjects.Count != 0);

        foreach (WordObject word in lstWordGameObjects)
        {

            if (word.theChar == currentCorrectWord[0])
            {
                GameObject window = trainWindowDict["1"];
                if (window == null)
                {
                    Debug.Log("Unable to find FirstWindow");
                    return;
                }

                BoxCollider2D bc = window.GetComponent<BoxCollider2D>();
                Vector2 offSet = window.GetComponent<BoxCollider2D>().offset;

                word.des = new Vector3((window.transform.position.x + offSet.x) * train.transform.localScale.x-train1size.x,
                    (window.transform.position.y + offSet.y) * train.transform.localScale.y, 5);
                word.gameObj.transform.position = word.des;

                float trx = train.transform.localScale.x;
                float tryy = train.transform.localScale.y;
                Debug.Log(string.Format("GameObject: gco.bounds.size.x {0} Scale {1} and {2}", bc.bounds.size.x, trx, tryy));
                word.gameObj.transform.localScale = new Vector3(trx, tryy, 0f);
                word.isOnShelf = 2;

                currentWord = string.Format("{0}", word.theChar).ToUpper();
                lstWordOnTop.Add(word);
                break;
            }
        }
    }

    /// <summary>
    /// Ordinal sort of the characters, so anagrams share a key, e.g. "TAKE" becomes "AEKT".
    /// </summary>
    public string SortedLetters(string input)
    {
        if (string.IsNullOrEmpty(input))
        { 
            return string.Empty;
        }
        char[] chars = input.ToArray();
        Array.Sort(chars);
        return new string(chars);
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Leaves the room in multiplayer, resets state, and sets the mode to Nothing so the clock
    /// check stops before loading the "Start" scene.
    /// </summary>
    public void BackToMainMenu()
    {
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Multi)
        {
            MultiplayerController.Instance.LeaveGame();
        }

        ClearOldRecords();
        StartUp.CurrentMode= GameMode.GameModeEnum.Nothing;
        Application.LoadLevel("Start");
    }

    /// <summary>
    /// scored must be read before tipword is reset. lastWord and lastCorrectWord must be captured
    /// before DisplayFirstWord replaces the dealt word, because SendMyUpdate and GetWordsHint read
    /// them.
    /// </summary>
    void RefreshWord()
    {
        bool scored = string.IsNullOrEmpty(tipword);
        tipword = string.Empty;
        lastWord = currentWord;
        lastCorrectWord = currentCorrectWord;
        ClearOldWord();
        DisplayFirstWord();
        MoveFirstLetter();

        if (IsConnectedToMultiPlay())
        {
            SendMyUpdate(true);
        }
        if ((StartUp.CurrentMode == GameMode.GameModeEnum.Practice)||
            (StartUp.CurrentMode== GameMode.GameModeEnum.Solo))
        {
            StartCoroutine("GetWordsHint");
        }
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo)
        {
            if (scored)
            {
                // E.g. 20 points required and a submitted word worth 7 leaves 13.
                requiredPoints = requiredPoints - CountPoint(lastWord);
            }
            bestScoreText.text = string.Format("Req. Points: {0}", requiredPoints);
            WordsCountDown.text = string.Format("Words: {0}", currentWordQueue.Count);
        }
    }

    /// <summary>
    /// Lists every word makeable from the previous dealt word's tiles that starts with its first
    /// letter, with points, in the third column.
    /// </summary>
    void GetWordsHint()
    {
        ScrollText3.text = string.Empty;
         var newWordlist = ds.GetWordWithTiles(lastCorrectWord, lastCorrectWord[0].ToString());
        foreach (var wl in newWordlist)
        {
            ScrollText3.text += wl.theword + "(" + CountPoint(wl.theword) + ")" + System.Environment.NewLine;
        }
    }

    bool IsConnectedToMultiPlay()
    {
        if ((StartUp.CurrentMode == GameMode.GameModeEnum.Multi) && (MultiplayerController.Instance.IsConnectedToRoom()))
        {
            return true;
        } else
        {
            return false;
        }
    }
    /// <summary>
    /// Under 2 letters is rejected without a lookup. Any word found in the database returns true,
    /// even when it earns no points, so the round still advances. A new multiplayer best is saved
    /// and reported immediately.
    /// </summary>
    bool CheckValidWord()
    {
        if (currentWord.Length < 2)
        {//Less than 2 characters is not a valid word
            return false;
        }
        var w = ds.CheckWord(currentWord);
        if (w == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(w.theword))
        {
            return false;
        }
        var isUsedWord = myCurrentListDict.ContainsValue(currentWord);
        if (isUsedWord)
        {//Already used
            tipword = "Already used. 0 point";
            Tip.text = tipword;
            logg.WriteToLog(tipword);
        }
        else
        {
            Debug.Log("isUsedWord " + isUsedWord + " " + currentWord);
            if (myOpponentListDict.ContainsValue(currentWord))
            {
                tipword = "Used by others. 0 point";
                Tip.text =tipword;
                logg.WriteToLog(tipword);
            }
            else
            {//Not used yet
                currentScore = CountPoint(w.theword) + currentScore;
                currentScoreLabel = string.Format("Score: {0}", currentScore);
                // Keyed by the dealt word's sorted letters, so each round adds one row. The used
                // checks above scan values for the exact word.
                myCurrentListDict[SortedLetters(currentCorrectWord)] = currentWord;
                if (!myWordAndOpp.Contains(SortedLetters(currentCorrectWord)))
                {
                    myWordAndOpp.Insert(0, SortedLetters(currentCorrectWord));
                }

                currentScoreText.text = currentScoreLabel;
                if ((StartUp.CurrentMode == GameMode.GameModeEnum.Multi) &&
                    (currentScore > intSavedBestScore))
                {
                    intSavedBestScore = currentScore;

                    PersistData.score = currentScore;
                    PersistData.Save();

                    MultiplayerController.Instance.ReportScore(currentScore);
                    bestScoreText.text = String.Format("Best: {0}", intSavedBestScore);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Destroys only the cloned tiles; the templates in gameObjectDict are not touched.
    /// </summary>
    void ClearOldWord()
    {
        foreach (var wo in lstWordGameObjects)
        {
            Destroy(wo.gameObj);
        }
        lstWordGameObjects.Clear();

        lstWordOnTop.Clear();
    }

    void MoveObjectSmooth(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) //Duration in seconds
    {
        Debug.Log(string.Format("Moving from {0} to {1}",startPos.y,endPos.y));

        float i = 0;
        float rate = (1000.0f/time)/1000;
        while(i<1.0f)
        {
            i += Time.deltaTime*rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
        }
    } 

    #region Multiplayer
    /// <summary>
    /// Returns false without dealing when not in a room. Players are sorted by participant id; the
    /// player matching the first entry builds and reliably broadcasts the queue, then starts at
    /// once.
    /// </summary>
    bool SetupMultiplayerGame()
    {
        if (!MultiplayerController.Instance.IsConnectedToRoom())
        {
            return false;
        }
        // MULTIPLAYER CODE: get the participant name
        myDisplayName = MultiplayerController.Instance.GetMyParticipantDisplayname();
        var myParticipant = MultiplayerController.Instance.GetMyParticipantId();
        var p = MultiplayerController.Instance
            .GetAllPlayers()
            .OrderBy(o => o.ParticipantId)
            .ToList();

        logg.WriteToLog("My Participant " + myDisplayName);
        if (string.Compare(myParticipant, p.ElementAt(0).ParticipantId, StringComparison.InvariantCulture) == 0)//The first participant by id generates the word queue
        {
            GenerateWordForQueue();
            SendMyWordList(true);
            IsReadyToPlayMulti = true;
            InitiateLetters();
            MoveTrainAndLetterForward();
            receiveQueueMsg = true;
            statusOthers = string.Empty;
        } else
        {
            //Do nothing. Wait for incoming queue from others
        }
       
        return true;
    }

    /// <summary>
    /// The queue message has the form "w1;...;wN;;QueueList;Name". Splitting on ";QueueList;" gives
    /// the word list and the sender's name, e.g. "CAT;DOG;;QueueList;Ann" gives "CAT;DOG;" and
    /// "Ann". The reply sends this player's name as the OppName handshake.
    /// </summary>
    bool GetQueueFromOthers()
    {
        string receivedMsg = MultiplayerController.Instance.ReceivedMsg;
        Debug.Log("Get "+receivedMsg+ " with time "+Time.realtimeSinceStartup);
        if (string.IsNullOrEmpty(receivedMsg))
        {
            return false;
        }
        if (receivedMsg.Contains("QueueList"))
        {
            string[] strSep = { ";QueueList;" };
            string[] word = receivedMsg.Split(strSep, StringSplitOptions.RemoveEmptyEntries);
            string[] tempWords = word[0].Split(';');
            otherDisplayName = word[1];
            Hint3.text = otherDisplayName;
            Hint2.text = myDisplayName;
            Debug.Log(tempWords.ToString());
            Debug.Log("Get queue from others " + otherDisplayName);
            currentWordQueue.Clear();
            foreach (string s in tempWords)
            {
                currentWordQueue.Enqueue(s);
            }

            Debug.Log("currentQueueLenght= " + currentWordQueue.Count);
            SendMyName(string.Format("{0}:OppName",myDisplayName));
            return true;
        }
        else
        {//Did not find valid queue
            return false;
        }

    }

    /// <summary>
    /// Blocks the calling thread for one second before each try. E.g. a 3 s span gives sleep, try,
    /// sleep, try, sleep, try, so at most three calls to task.
    /// </summary>
    public bool RetryUntilSuccessOrTimeout(System.Func<bool> task, System.TimeSpan timeSpan)
    {
        var success = false;
        for (var elapsed = 0; !success && elapsed < timeSpan.TotalMilliseconds; elapsed += 1000, success = task.Invoke())
        {//Retry every a second
            Thread.Sleep(1000);
        }
        return success;
    }

    /// <summary>
    /// Builds 100 random words, all filtered by the same lastWord.
    /// </summary>
    void GenerateWordForQueue()
    {
        currentWordQueue.Clear();
        for (int i=0; i<100;i++)
        {
            wordlist w = GetRandomWord(lastWord);
            currentWordQueue.Enqueue(w.theword);
        }
    }

    /// <summary>
    /// Sends "sortedLetters;word;score" for the round just finished; DisplayStatus on the other
    /// device parses it.
    /// </summary>
    void SendMyUpdate(bool IsReliable)
    {
        string str = string.Format("{0};{1};{2}", SortedLetters(lastCorrectWord), lastWord, currentScore);
        logg.WriteToLog(str);
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(IsReliable, Encoding.UTF8.GetBytes(str));
    }

    void SendMyName(string myName)
    {
        logg.WriteToLog(myName);
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, Encoding.UTF8.GetBytes(myName));
    }
    /// <summary>
    /// Each word is followed by ";", and the ";QueueList;" marker then makes a double semicolon
    /// before the name that GetQueueFromOthers splits on.
    /// </summary>
    void SendMyWordList(bool IsReliable)
    {
        string str =string.Empty;
        foreach (string s in currentWordQueue)
        {
            str += s + ";";
        }

        str += string.Format(";QueueList;{0}",myDisplayName);

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(IsReliable, Encoding.UTF8.GetBytes(str));
    }
    #endregion
    /// <summary>
    /// Coroutine that prints Time.time before and after waiting sec seconds.
    /// </summary>
    IEnumerator Wait(float sec)
    {
        print(Time.time);
        yield return new WaitForSeconds(sec);
        print(Time.time);

    }

    /// <summary>
    /// Enabling Confirm marks the dialog as shown for CheckingElapTime. Solo always shows the
    /// failure text with the points still owed. Multiplayer compares against the score field of the
    /// opponent's last status; a message without three fields, such as the name handshake, shows
    /// the plain score.
    /// </summary>
    void DialogWindow()
    {
        Confirm.enabled = true;
        Confirm.gameObject.SetActive(true);
        Text[] texts = Confirm.GetComponentsInChildren<Text>();
        if (texts == null)
        {
            Debug.Log("Unable to get texto text cojmponent");
            return;
        }
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo)
        {
            texts[0].text = String.Format("FAILED! Req. Points: {0}. Words: 0. Restart?", requiredPoints);
        }
        else
        {
            if (statusOthers.Length == 0)
            {
                texts[0].text = "Score: " + currentScore;
            }
            else
            {
                var ary = statusOthers.Split(';');
                if (ary.Length > 2)
                {
                    if (currentScore > int.Parse(ary[2]))
                    {
                        texts[0].text = "Win :)" + System.Environment.NewLine + "Score: " + currentScore;
                    }
                    else if (currentScore < int.Parse(ary[2]))
                    {
                        texts[0].text = "Lost :(" + System.Environment.NewLine + "Score:" + currentScore;
                    }
                    else
                    {
                        texts[0].text = "Deuce";
                    }
                }
                else
                {
                    texts[0].text = "Score: " + currentScore;
                }
            }
        }
    }

    /// <summary>
    /// In solo, reloads the scene to retry at the same level, since level is unchanged.
    /// </summary>
    public void HideDialogEnd()
    {
        Confirm.gameObject.SetActive(false);
        if (StartUp.CurrentMode == GameMode.GameModeEnum.Solo)
        {   
            Application.LoadLevel("wordse");
        }
    }

    /// <summary>
    /// Example: min 30, average 50, max 70, level 2 gives 30 + 20/4 + 2 = 37. The cap is 70 -
    /// 100/10 = 60, so 37 is kept. The divisions are integer divisions before FloorToInt.
    /// </summary>
    private int GetRequiredPoints()
    {
        int pointsFirstLetterNotUsed = minPointQueue + Mathf.FloorToInt(((averPointQueue-minPointQueue)) / 4) + level;
        int maxRange = maxPointQueue - Mathf.FloorToInt(((minPointQueue + maxPointQueue)) / 10);
        
        if (pointsFirstLetterNotUsed > maxRange)
        {
            pointsFirstLetterNotUsed = maxRange;
        }
        return pointsFirstLetterNotUsed;
    }

    /// <summary>
    /// Loads the "Level" scene.
    /// </summary>
    public void Restart()
    {
        Application.LoadLevel("Level");
    }
}
