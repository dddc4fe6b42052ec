using System.Reflection;
using GooglePlayGames;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through its player, as a user does, from a fresh data folder, with the statics
/// that outlive a scene set back to a new run's. Each data folder is removed when the next one is
/// made, and the last when the run ends.
/// </summary>
static class Game
{
    static string folder;

    static Game() => AppDomain.CurrentDomain.ProcessExit += (sender, e) => RemoveFolder();

    static void RemoveFolder()
    {
        if (folder != null)
            Directory.Delete(folder, true);
    }

    public static string Start(string scene = "Loading", int language = 0, bool saved = false)
    {
        RemoveFolder();
        Application.persistentDataPath = folder = Directory.CreateTempSubdirectory("wordtrain").FullName;
        PersistData.langID = language; PersistData.score = 0; PersistData.showAds = 1; PersistData.playedTime = 0; PersistData.Level = 1;
        WordSettings.currentSelectLanguage = language;
        StartUp.CurrentMode = GameMode.GameModeEnum.Nothing;
        SwipeDetector.mMessageIndex = 0;
        PlayGamesPlatform.Instance.SignOut();
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        MultiplayerController.Instance.ReceivedMsg = string.Empty;
        Device.Lines.Clear();
        GoogleMobileAdsScript.bannerView = null;
        if (saved)
            PersistData.Save();
        return Player.Do("load " + scene);
    }

    public static T Script<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();

    public static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}

/// <summary>Plays the letters of the game scene by tapping them, as a user does.</summary>
static class Play
{
    public static MainOps Ops => Game.Script<MainOps>("Game");
    public static string Word => (string)Game.Field(Ops, "currentCorrectWord");
    public static string Typed => (string)Game.Field(Ops, "currentWord");
    public static List<WordObject> Letters => (List<WordObject>)Game.Field(Ops, "lstWordGameObjects");

    /// <summary>A word's letters in order: its key in the word lists and the status messages.</summary>
    public static string Sorted(string word) => new string(word.OrderBy(c => c).ToArray());

    public static string Tap(GameObject letter)
    {
        var p = Camera.main.WorldToScreenPoint(letter.transform.position);
        return Player.Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    public static string Tap(char letter) => Tap(Letters.First(w => w.isOnShelf == 0 && w.theChar == letter).gameObj);

    /// <summary>Taps the word's letters after the first, which the train already holds, and swipes right.</summary>
    public static string Send(string word)
    {
        foreach (var c in word.Substring(1))
            Tap(c);
        return Player.Do("swipe right");
    }
}
