using System.Reflection;
using GooglePlayGames;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through its player, as a user does, from a fresh data folder, with the statics
/// that outlive a scene set back to a new run's.
/// </summary>
static class Game
{
    public static string Start(string scene = "Loading", int language = 0, bool saved = false)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("wordtrain").FullName;
        Application.platform = RuntimePlatform.Android;
        PersistData.langID = language; PersistData.score = 0; PersistData.showAds = 1; PersistData.playedTime = 0; PersistData.Level = 1;
        WordSettings.currentSelectLanguage = language;
        StartUp.CurrentMode = GameMode.GameModeEnum.Nothing;
        SwipeDetector.mMessageIndex = 0;
        PlayGamesPlatform.Instance.SignOut();
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        MultiplayerController.Instance.ReceivedMsg = string.Empty;
        Device.Lines.Clear();
        if (saved)
            PersistData.Save();
        return Player.Do("load " + scene);
    }

    public static T Script<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();

    public static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
