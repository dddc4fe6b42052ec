/*
 * Drives the real-time match screen through a scripted player and checks what goes to the
 * opponent, what is shown, what is saved and what reaches the leaderboard. Match prepares most
 * tests: it fixes the local seat through the static LocalSortsFirst flag, stores a saved best
 * score, enters the room and waits one second. Incoming messages are injected with "peer".
 * Outgoing ones are read from the device's "sent to opponent" line, and EndDialog lets the clock
 * run out. Tests that change the seat flag set it back to true in finally, because it is static
 * and later tests read it.
 */
using System.Text;
using Assets.Scripts;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

public class MultiplayerTests
{
    /// <summary>
    /// Key of the device line holding the board's scores as a comma-separated list, which the tests
    /// split on ", ".
    /// </summary>
    const string Board = "leaderboard YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Holds the most recent outgoing message, so each assertion checks what the step just before
    /// it sent.
    /// </summary>
    static string Sent => Device.Lines["sent to opponent"];

    /// <summary>
    /// Builds a deal in the shape the opponent sends: 100 copies of the word, each followed by ';',
    /// then an empty field, QueueList and the sender's name. For example, "STOP" gives "STOP;"
    /// repeated 100 times and then ";QueueList;" with the opponent name.
    /// </summary>
    static string Queue(string word) => string.Concat(Enumerable.Repeat(word + ";", 100)) + ";QueueList;Bob";

    /// <summary>Opens a match from the menu, with this player's id sorting first or second.</summary>
    static string Match(bool first, int language = 1, int savedScore = 0)
    {
        // The seat must be set before the room is entered, because the first seat deals the queue
        // and the second waits for it.
        RealTimeMultiplayerClient.LocalSortsFirst = first;
        Game.Start(language: language, saved: true);
        PersistData.score = savedScore;
        PersistData.Save();
        Player.Do("load Start");
        // A stale message is planted here so that entering the room can be seen to clear it.
        MultiplayerController.Instance.ReceivedMsg = "last match";
        Assert.StartsWith("== Multiplay ==", Player.Do("click MultiPlayer"));
        // After one second the opponent has joined, and the game screen is returned.
        return Player.Do("wait 1");
    }

    /// <summary>The board that the menu's LeaderBoard button shows.</summary>
    static string ShownBoard()
    {
        Player.Do("click LeaderBoard");
        return Device.Lines[Board];
    }

    static string EndDialog()
    {
        // 181 seconds runs past the 180 the clock shows when play starts, so the end dialog is up.
        Player.Do("wait 181");
        return Game.Text("ConfirmText");
    }

    [Fact]
    public void SeatedFirstDealsTheQueueExchangesWordsAndEndsWithTheResult()
    {
        try
        {
            Assert.StartsWith("== wordse ==", Match(first: true));
            var name = PlayGamesPlatform.Instance.localUser.userName;
            // The local deal has the same shape as Queue, but the local user's name sits in the
            // sender slot.
            Assert.Matches("^([A-Z]+;){100};QueueList;" + name + "$", Sent);
            Assert.StartsWith(Play.Word + ";", Sent);
            Assert.Equal("variation 1, with Opponent", Device.Lines["room"]);

            Player.Do("peer Bob:OppName");
            Assert.Equal("Bob", Game.Text("Hint3"));
            // An opponent word arrives as sorted letters, word and score. The list shows CAT(5)
            // although the message says 1, so listed points do not come from the third field.
            Player.Do("peer ACT;CAT;1");
            Assert.Contains("CAT(5)", Game.Text("ScrollView3Text"));
            Assert.Contains("ACT", Game.Text("ScrollView1Text"));

            var word = Play.Word;
            var points = new EnglishAlphabetProvider().GetPoint(word);
            Play.Send(word);
            // The local word goes out in the same three-field shape, with the sorted letters
            // first.
            Assert.Equal(string.Format("{0};{1};{2}", Play.Sorted(word), word, points), Sent);
            Assert.Equal("Best: " + points, Game.Text("BestScore"));
            Assert.Equal(points, PersistData.Load().Score);

            // The opponent's last message scored 1 and the local word scored more, so the dialog
            // reads Win.
            Assert.Equal("Win :)" + Environment.NewLine + "Score: " + points, EndDialog());
            Assert.StartsWith("== Start ==", Player.Do("click BackToMainMenu"));
            Player.Do("click LeaderBoard");
            Assert.Contains(points.ToString(), Device.Lines[Board].Split(", "));
        }
        finally
        {
            RealTimeMultiplayerClient.LocalSortsFirst = true;
        }
    }

    [Fact]
    public void SeatedSecondWaitsForTheQueueThenPlaysItAndSendsItsName()
    {
        try
        {
            Match(first: false, language: 3);
            Assert.Equal("variation 3, with Opponent", Device.Lines["room"]);
            // Seated second, there are no letters and no clock until the opponent's deal arrives.
            Assert.Empty(Play.Letters);
            Assert.Equal(string.Empty, Game.Text("Clock"));

            Player.Do("peer " + Queue("ÆRØBO"));

            Assert.Equal("ÆRØBO", Play.Word);
            Assert.Equal("Bob", Game.Text("Hint3"));
            // A deal is answered with the local name followed by ":OppName", the same form this
            // side accepts from the opponent.
            Assert.Equal(PlayGamesPlatform.Instance.localUser.userName + ":OppName", Sent);
            Assert.Equal("180", Game.Text("Clock"));
            // Æ and Ø come from the letters named 1a and 2o.
            Play.Send("ÆRØBO");
            // Own words go to the second list, scored by the Danish provider.
            Assert.Contains("ÆRØBO(" + new DanishAlphabetProvider().GetPoint("ÆRØBO") + ")", Game.Text("ScrollView2Text"));
        }
        finally
        {
            RealTimeMultiplayerClient.LocalSortsFirst = true;
        }
    }

    /// <summary>A Swedish match dealt by the opponent, all SOLEN, in which the opponent has sent SOLEN.</summary>
    static void OpponentSentSolen()
    {
        // Language 0 with a queue made only of SOLEN, so SOLEN is the dealt word.
        Match(first: false, language: 0);
        Player.Do("peer " + Queue("SOLEN"));
        Player.Do("peer ELNOS;SOLEN;7");
    }

    [Fact]
    public void EachWordTheOpponentSendsIsListed()
    {
        OpponentSentSolen();

        // A later word must be added to the opponent's list, not replace the earlier one.
        Player.Do("peer AKT;TAK;5");

        Assert.Contains("TAK(", Game.Text("ScrollView3Text"));
        Assert.Contains("SOLEN(", Game.Text("ScrollView3Text"));

        Player.Do("peer AKT;AKT;6");
        Assert.Contains("AKT(", Game.Text("ScrollView3Text"));
        // Hint3 shows the opponent's name with the score from the last message's third field.
        Assert.Equal("Bob(6)", Game.Text("Hint3"));
    }

    [Fact]
    public void ALetterSetDealtTwiceTakesAnotherWordAndAUsedWordScoresNothing()
    {
        Match(first: false);
        Player.Do("peer " + Queue("STOP"));
        Play.Send("STOP");

        // STOP and SPOT share the same letters, so both are accepted. SPOT scores 6, and the total
        // of 12 means STOP also scored 6.
        Play.Send("SPOT");
        Assert.Equal("Score: 12", Game.Text("Score"));
        Assert.Contains("SPOT(6)", Game.Text("ScrollView2Text"));

        // A repeat earns 0 and leaves the score at 12.
        Play.Send("SPOT");
        Assert.Equal("Score: 12", Game.Text("Score"));
        Assert.Equal("Already used. 0 point", Game.Text("Tip"));
    }

    [Fact]
    public void AWordTheOpponentUsedScoresNothingAndSaysSo()
    {
        OpponentSentSolen();
        var score = Game.Text("Score");

        // SOLEN was already sent by the opponent, so it earns nothing here.
        Play.Send("SOLEN");

        Assert.Equal(score, Game.Text("Score"));
        Assert.Equal("Used by others. 0 point", Game.Text("Tip"));
    }

    [Fact]
    public void TheEndDialogComparesWithTheOpponentsLastScore()
    {
        Match(first: true);
        // With no opponent message, the dialog shows only the score and no Win, Lost or Deuce
        // line.
        Assert.Equal("Score: 0", EndDialog());

        Match(first: true);
        // Each Match restarts the game. An opponent's 5 against a local 0 loses, and 0 against 0
        // is a deuce with no score line.
        Player.Do("peer ACT;CAT;5");
        Assert.Equal("Lost :(" + Environment.NewLine + "Score:0", EndDialog());

        Match(first: true);
        Player.Do("peer ACT;CAT;0");
        Assert.Equal("Deuce", EndDialog());
    }

    [Fact]
    public void ABestScoreIsSavedAndReportedOnlyWhenBeaten()
    {
        Game.Start();
        // The board is read before the match so it can be compared afterwards.
        var board = ShownBoard();
        Match(first: true, savedScore: 1000);
        Assert.Equal("Best: 1000", Game.Text("BestScore"));

        // The dealt word scores below the saved 1000, so the best, the save and the board must all
        // stay unchanged.
        Play.Send(Play.Word);

        Assert.StartsWith("Score: ", Game.Text("Score"));
        Assert.Equal(1000, PersistData.Load().Score);
        Assert.Equal("Best: 1000", Game.Text("BestScore"));
        Player.Do("click BackToMainMenu");
        Assert.Equal(board, ShownBoard());
    }

    [Fact]
    public void LeavingTheRoomReturnsToTheMenu()
    {
        RealTimeMultiplayerClient.LocalSortsFirst = true;
        Game.Start();
        Player.Do("click MultiPlayer");
        // Leaving from the room's menu before anyone joins goes back to Start and marks the room
        // as left.
        Assert.StartsWith("== Start ==", Player.Do("gui Main menu"));
        Assert.Equal("left", Device.Lines["room"]);
        // The opponent would have joined by now, had the room been kept.
        Assert.StartsWith("== Start ==", Player.Do("wait 1"));
        Assert.False(MultiplayerController.Instance.IsConnectedToRoom());

        Match(first: true);
        // Entering the room empties the message that Match planted.
        Assert.Equal(string.Empty, MultiplayerController.Instance.ReceivedMsg);
        Assert.StartsWith("== Start ==", Player.Do("click BackToMainMenu"));
        Assert.False(MultiplayerController.Instance.IsConnectedToRoom());
    }

    [Fact]
    public void TheLeaderBoardButtonSignsInAndShowsTheScoresReportedInThisRun()
    {
        Game.Start();
        Assert.False(MultiplayerController.Instance.IsAuthenticated());

        // Opening the board signs the player in first.
        ShownBoard();
        Assert.True(MultiplayerController.Instance.IsAuthenticated());
        MultiplayerController.Instance.ReportScore(4321);

        Assert.Contains("4321", ShownBoard().Split(", "));
        MultiplayerController.Instance.SignOut();
        Assert.False(MultiplayerController.Instance.IsAuthenticated());
    }
}
