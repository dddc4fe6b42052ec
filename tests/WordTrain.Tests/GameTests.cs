/*
 * Plays the practice and solo modes of the game scene through the player, tapping letters and
 * swiping as a user does, and checks the score, the word lists, the tips, the level progress and
 * the save that follow. Each test calls Game.Start with language 1 and a saved record, so the
 * Loading scene picks English up from the file. Expected points come from
 * EnglishAlphabetProvider.GetPoint, so these tests hold only while the game scores with the same
 * table.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class GameTests
{
    /// <summary>
    /// One shared provider is enough, since the tests use it only to compute a word's points.
    /// </summary>
    static readonly EnglishAlphabetProvider English = new EnglishAlphabetProvider();

    [Fact]
    public void PracticeScoresASentWordListsItAndHintsOtherWords()
    {
        Game.Start(language: 1, saved: true);
        Assert.StartsWith("== Level ==", Player.Do("click PraceticePlay"));
        var word = Play.Word;
        // A round starts with the train already holding the first letter of the chosen word, so
        // Typed is that single letter.
        Assert.Equal(word.Substring(0, 1), Play.Typed);

        Play.Send(word);

        Assert.Equal("Score: " + English.GetPoint(word), Game.Text("Score"));
        Assert.Contains(Play.Sorted(word), Game.Text("ScrollView1Text"));
        Assert.Contains(word + "(" + English.GetPoint(word) + ")", Game.Text("ScrollView2Text"));
        Assert.Contains(word + "(", Game.Text("ScrollView3Text"));
        // The next word to play begins with the last letter of the word just sent, which chains
        // the words into a train.
        Assert.Equal(word[word.Length - 1], Play.Word[0]);
        // Practice has no countdown, so the clock stays empty even after two seconds pass.
        Player.Do("wait 2");
        Assert.Equal(string.Empty, Game.Text("Clock"));
    }

    [Fact]
    public void SoloFailsWhenTheQueueIsSpentShortOfThePoints()
    {
        Game.Start(language: 1, saved: true);
        Player.Do("click SinglePlay");
        Assert.Equal("Level 1", Game.Text("LevelNumber"));
        Assert.Matches(@"^Objective: Collect \d+ points of 10 words in 1800 seconds$", Game.Text("Objective"));
        Player.Do("wait 1");
        // One second after the start, the 1800-second limit shown in the objective reads 1799.
        Assert.Equal("1799", Game.Text("Clock"));
        var ds = (DataService)Game.Field(Play.Ops, "ds");
        var confirm = (Button)Game.Field(Play.Ops, "Confirm");
        // Of the words the data service offers for the current word's first letter, this picks the
        // one worth the fewest points, so the ten-word queue runs out before the required points
        // are reached.
        string Cheapest(string word) => ds.GetWordWithTiles(word, word.Substring(0, 1)).Select(w => w.theword).OrderBy(English.GetPoint).First();

        int sent = 0;
        // The cap of 11 stops the loop if the dialog never appears, and the count then fails the
        // next assert instead of hanging.
        for (; sent < 11 && !confirm.gameObject.activeSelf; sent++)
            Play.Send(Cheapest(Play.Word));

        // The failure dialog appears after exactly the ten words the objective allows.
        Assert.Equal(10, sent);
        Assert.StartsWith("FAILED! Req. Points:", confirm.GetComponentInChildren<Text>().text);

        Assert.StartsWith("== wordse ==", Player.Do("click HideDialogEnd"));
        Assert.StartsWith("== Level ==", Player.Do("click Restart"));
        Assert.StartsWith("== Start ==", Player.Do("click BackToMainMenu"));
    }

    [Fact]
    public void SoloLoadsAndSavesTheNextLevelWhenThePointsAreMet()
    {
        Game.Start(language: 1, saved: true);
        Player.Do("click SinglePlay");
        // The required points are read off the BestScore label, which counts down as words score.
        var required = int.Parse(Game.Text("BestScore").Replace("Req. Points: ", ""));
        var word = Play.Word;
        Play.Send(word);
        // If the first word already meets the requirement, the remaining-points check is skipped.
        if (English.GetPoint(word) < required)
            Assert.Equal("Req. Points: " + (required - English.GetPoint(word)), Game.Text("BestScore"));

        for (int i = 0; i < 11 && Game.Text("LevelNumber") == "Level 1"; i++)
            Play.Send(Play.Word);

        Assert.Equal("Level 2", Game.Text("LevelNumber"));
        // The new level is written to the save file as soon as it is reached, not only on exit.
        Assert.Equal(2, PersistData.Load().Level);

        // Level 2 is played in wordse, which reloads itself for level 3.
        var screen = string.Empty;
        for (int i = 0; i < 12 && Game.Text("LevelNumber") == "Level 2"; i++)
            screen = Play.Send(Play.Word);
        // The trailing newline makes this match "Level 3" exactly rather than a longer number.
        Assert.Contains("Text LevelNumber: Level 3\n", screen);
        Assert.Matches("Text Objective: Objective: Collect [1-9]", screen);
        // The new level's letters are drawn, so they appear in the screen listing.
        Assert.Contains("object " + Play.Letters[0].gameObj.name + " at", screen);
    }

    [Fact]
    public void SoloStartsAtTheSavedLevelAndTheMenuKeepsIt()
    {
        Game.Start("Start");
        PersistData.score = 42; PersistData.langID = 2; PersistData.playedTime = 7; PersistData.Level = 3;
        PersistData.Save();
        // The in-memory level is set back to 1, so the level 3 that follows can only come from the
        // file that Loading reads.
        PersistData.Level = 1;

        Player.Do("load Loading");
        Assert.Equal(3, PersistData.Load().Level);
        Player.Do("click SinglePlay");

        Assert.Equal("Level 3", Game.Text("LevelNumber"));
    }

    [Fact]
    public void ShortAndUnknownWordsStayAndTheLettersGoBackByTapAndLeftSwipe()
    {
        Game.Start(language: 1, saved: true);
        Player.Do("click PraceticePlay");
        var word = Play.Word;
        var ds = (DataService)Game.Field(Play.Ops, "ds");

        Play.Tap(word[1]);
        Player.Do("swipe right");
        Assert.Equal(word.Substring(0, 2) + " is too short. Min 3 letters.", Game.Text("Tip"));
        Assert.Equal(word.Substring(0, 2), Play.Typed);
        // Tapping a letter already on the train (isOnShelf 1) sends it back to the shelf.
        Play.Tap(Play.Letters.First(w => w.isOnShelf == 1).gameObj);
        Assert.Equal(word.Substring(0, 1), Play.Typed);

        var shelf = Play.Letters.Where(w => w.isOnShelf == 0).Select(w => w.theChar).ToList();
        // This pairs distinct shelf positions after the first letter and keeps the three-letter
        // strings that CheckWord rejects; First throws if the shelf allows none.
        var unknown = (from a in Enumerable.Range(0, shelf.Count) from b in Enumerable.Range(0, shelf.Count)
                       where a != b && ds.CheckWord(word.Substring(0, 1) + shelf[a] + shelf[b]) == null
                       select word.Substring(0, 1) + shelf[a] + shelf[b]).First();
        Play.Tap(unknown[1]);
        Play.Tap(unknown[2]);
        Player.Do("swipe right");
        Assert.Equal(unknown + " is not a valid word.", Game.Text("Tip"));
        Assert.Equal(unknown, Play.Typed);
        // A rejected word scores nothing, so the score label stays empty.
        Assert.Equal(string.Empty, Game.Text("Score"));

        Player.Do("swipe left");
        Assert.Equal("Cleared " + unknown.Substring(1), Game.Text("Tip"));
        Assert.Equal(word.Substring(0, 1), Play.Typed);
        // A left swipe clears everything but the first letter, which stays on the train.
        Assert.Equal(1, Play.Letters.Count(w => w.isOnShelf != 0));
    }
}
