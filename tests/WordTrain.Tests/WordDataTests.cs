/*
 * Checks the word database and the Lookup screen that searches it. English opens a DataService on
 * wordtrain.dat after starting with language 1, and Search calls GetWordWithTilesAndBoards with
 * empty filters by default and keeps only the words. WordSettings.currentSelectLanguage is read on
 * each call, so changing it switches what later calls answer from. One test opens the shipped file
 * read-only to check ids, prime keys and each letter's id range against DictFromTo and the
 * alphabet providers.
 */
using Assets.Scripts;
using SQLite;
using UnityEngine;

public class WordDataTests
{
    static DataService English()
    {
        Game.Start("Start", language: 1, saved: true);
        return new DataService("wordtrain.dat");
    }

    static List<string> Search(DataService ds, string tiles, string boards = "", string start = "", string end = "", string length = "") =>
        ds.GetWordWithTilesAndBoards(tiles, boards, start, end, length).Select(w => w.theword).ToList();

    [Fact]
    public void LookupShowsTheWordsWithPointsClearsAndIgnoresAnEmptySearch()
    {
        Game.Start("Lookup", language: 1);
        // An empty search changes nothing, not even the status.
        Player.Do("click SearchButtonClicked");
        Assert.Equal(string.Empty, Game.Text("StatusText"));

        // Lower-case tiles are accepted and matched against upper-case words.
        Player.Do("type Tiles cat");
        Player.Do("click SearchButtonClicked");

        Assert.Contains("CAT (5)", Game.Text("ResultText").Split(Environment.NewLine));
        Assert.Contains("ACT (5)", Game.Text("ResultText").Split(Environment.NewLine));
        // The elapsed time may print in E notation, so the pattern allows digits, dots, E and
        // minus.
        Assert.Matches(@"^Founded \d+ in [\d.E-]+s$", Game.Text("StatusText"));
        Player.Do("type Boards x");
        // Boards is filled first so that the clear can be seen to empty more than Tiles.
        Player.Do("click ClearButtonClicked");
        foreach (var field in new[] { "Tiles", "Boards", "Length", "Start", "End" })
            Assert.Equal(string.Empty, GameObject.Find(field).GetComponent<UnityEngine.UI.InputField>().text);
        Assert.Equal(string.Empty, Game.Text("ResultText") + Game.Text("StatusText"));
        Assert.StartsWith("== Loading ==", Player.Do("click ToMainMenu"));
    }

    [Fact]
    public void TheLetterWHasItsOwnPrimeInSwedishAndARarePointInDanish()
    {
        Game.Start("Lookup");
        Player.Do("type Tiles WAT");

        Player.Do("click SearchButtonClicked");

        // Under the default language, WAT finds no word.
        Assert.StartsWith("Founded 0 ", Game.Text("StatusText"));

        Game.Start("Lookup", language: 3);
        Player.Do("type Tiles BOWL");
        Player.Do("click SearchButtonClicked");
        Assert.Contains("BOWL (15)", Game.Text("ResultText").Split(Environment.NewLine));
    }

    [Fact]
    public void TheSearchKeepsTheBoardRunStartEndLengthAndWildcardRules()
    {
        var ds = English();

        // With tiles X, board letters TEA, start s and end m, each result starts with S, ends with
        // M and has TEA between them. The lower-case start and end still match.
        var run = Search(ds, "X", "TEA", "s", "m");
        Assert.Contains("STEAM", run);
        Assert.All(run, w => Assert.Matches("^S.*TEA.*M$", w));

        // ? stands for any one tile, so CA? reaches CAT but CA alone cannot.
        Assert.Contains("CAT", Search(ds, "CA?"));
        Assert.DoesNotContain("CAT", Search(ds, "CA"));

        // A single number is an exact length and "a-b" is a range. "3-x" gives the same results as
        // no length filter.
        Assert.All(Search(ds, "CATS", length: "3"), w => Assert.Equal(3, w.Length));
        var range = Search(ds, "CATS", length: "3-4");
        Assert.Contains("CAT", range);
        Assert.Contains("CATS", range);
        Assert.Equal(Search(ds, "CATS"), Search(ds, "CATS", length: "3-x"));
    }

    [Fact]
    public void TheAnagramKeyFindsWordsFromTheTilesOnly()
    {
        var ds = English();

        var found = Search(ds, "TEAS");

        Assert.Superset(new HashSet<string> { "TEAS", "EATS", "SEAT", "TEA", "EAT", "ATE" }, found.ToHashSet());
        // Except compares as sets, so this only checks that no foreign letter appears. TEASE and
        // STATE check that no tile is used twice.
        Assert.All(found, w => Assert.Empty(w.Except("TEAS")));
        Assert.DoesNotContain("TEASE", found);
        Assert.DoesNotContain("STATE", found);
        // With tiles TEA and a second argument of T, the result is TEA alone.
        Assert.Equal(new[] { "TEA" }, ds.GetWordWithTiles("TEA", "T").Select(w => w.theword));
    }

    [Fact]
    public void TheWordCallsAnswerForTheCurrentLanguage()
    {
        var ds = English();

        Assert.Equal("CAT", ds.CheckWord("CAT").theword);
        Assert.Null(ds.CheckWord("CATX"));
        Assert.StartsWith("CA", ds.GetAWord("CA").theword);
        // Both counts are fixed by the shipped data, and because they differ, the two calls do not
        // count the same rows.
        Assert.Equal(35577, ds.GetTotalWords());
        Assert.NotNull(ds.GetRandomWord(string.Empty));
        Assert.Equal(47782, ds.GetWords().Count());

        // Only the first character is asked for, so IJ is tried as I.
        var starts = new Dictionary<int, string> { [0] = "Ö", [1] = "Q", [2] = "IJ", [3] = "Æ", [4] = "Ø" };
        foreach (var (language, letter) in starts)
        {
            WordSettings.currentSelectLanguage = language;
            // QQQ finds no word in any of the five languages.
            Assert.Null(ds.GetAWord("QQQ"));
            for (int i = 0; i < 20; i++)
                Assert.StartsWith(letter.Substring(0, 1), ds.GetRandomWord(letter.Substring(0, 1)).theword);
        }
    }

    [Fact]
    public void TheShippedTablesAgreeWithDictFromToAndTheLetterPrimes()
    {
        var languages = new (string table, IAlphabetProvider provider, string alphabet, Dictionary<string, int> from, Dictionary<string, int> to)[]
        {
            ("wordlist_se", new SwedishAlphabetProvider(), "ABCDEFGHIJKLMNOPQRSTUVWXYZÄÅÖ", DictFromTo.DictFromSE, DictFromTo.DictToSE),
            ("wordlist_enus", new EnglishAlphabetProvider(), "ABCDEFGHIJKLMNOPQRSTUVWXYZ", DictFromTo.DictFromUS, DictFromTo.DictToUS),
            ("wordlist_nl", new DutchAlphabetProvider(), "ABCDEFGHIJKLMNOPQRSTUVWXYZ", DictFromTo.DictFromNL, DictFromTo.DictToNL),
            ("wordlist_dk", new DanishAlphabetProvider(), "ABCDEFGHIJKLMNOPQRSTUVWXYZÆØÅ", DictFromTo.DictFromDK, DictFromTo.DictToDK),
            ("wordlist_no", new NorwegianAlphabetProvider(), "ABCDEFGHIJKLMNOPQRSTUVWXYZÆØÅ", DictFromTo.DictFromNO, DictFromTo.DictToNO),
        };
        using var db = new SQLiteConnection(Path.Combine(AppContext.BaseDirectory, "Assets/StreamingAssets/wordtrain.dat"), SQLiteOpenFlags.ReadOnly);
        foreach (var (table, provider, alphabet, from, to) in languages)
        {
            var rows = db.Query<Row>("select id, theword, bignumber from " + table + " order by id");
            // Ids run from 1 to N with no gap, which the per-letter ranges below rely on.
            Assert.Equal(Enumerable.Range(1, rows.Count), rows.Select(r => r.id));
            // bignumber is stored as a long. The unchecked cast to ulong lets a value above
            // long.MaxValue, stored as a negative number, still equal the provider's GetPrime
            // result.
            Assert.All(rows, r => Assert.Equal(provider.GetPrime(r.theword), (ulong)r.bignumber));
            Assert.Equal(alphabet.Select(c => c.ToString()), from.Keys);
            foreach (var letter in from.Keys)
            {
                var ids = rows.Where(r => r.theword.StartsWith(letter)).Select(r => r.id).ToList();
                // Each letter's words fill the half-open id range from..to. For example, ids 5 to
                // 9 give from 5 and to 10, a count of 5. A letter with no words needs from equal
                // to to.
                Assert.Equal(ids.Count, to[letter] - from[letter]);
                if (ids.Count > 0)
                    Assert.Equal((ids.Min(), ids.Max() + 1), (from[letter], to[letter]));
            }
        }
    }

    class Row
    {
        /// <summary>
        /// The property names match the queried column names so that the query can fill them.
        /// </summary>
        public int id { get; set; }
        public string theword { get; set; }
        public long bignumber { get; set; }
    }

    [Fact]
    public void TheDemoSceneWritesThePersonsThenTheRobertoMatch()
    {
        Game.Start("CreateDB");

        // The text begins with a newline, so the first line is empty. Four rows follow, then the
        // search line and the one row it finds, which is the fourth row again.
        var lines = Game.Text("DebugText").Split(Environment.NewLine);

        Assert.Equal(new[]
        {
            "", "[Person: Id=1, Name=Tom, Surname=Perez, Age=56]", "[Person: Id=2, Name=Fred, Surname=Arthurson, Age=16]",
            "[Person: Id=3, Name=John, Surname=Doe, Age=25]", "[Person: Id=4, Name=Roberto, Surname=Brandvik, Age=37]",
            "Searching for Roberto ...", "[Person: Id=4, Name=Roberto, Surname=Brandvik, Age=37]",
        }, lines);
    }
}
