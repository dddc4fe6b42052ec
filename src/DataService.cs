/*
 * Wraps one SQLite database holding a sample Person table and five per-language word tables. The
 * constructor copies the database out of the Android package into persistent storage on first run.
 * It then opens the one connection that every method uses. Each word query switches on
 * WordSettings.currentSelectLanguage to pick its table, and an unmatched language yields 0 or
 * null. Tile searches turn letter strings into a number with the alphabet provider's GetPrime and
 * keep rows whose stored bignumber divides that number, longest words first.
 */
using System.IO;
using SQLite4Unity3d;
using System.Linq;
using System;
using UnityEngine;
using System.Collections.Generic;

public class DataService
{
    /// <summary>
    /// Opened once in the constructor and shared by every query; no method reopens or closes it.
    /// </summary>
    private ISQLiteConnection _connection;

    public DataService(string dbName)
    {

        string dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, dbName);

        // The copy runs only when the file is absent, so an existing database, including rows
        // added by CreateDB or CreatePerson, survives later launches.
        if (!File.Exists(dbPath))
        {
            Debug.Log("Database not in Persistent path");

            // The jar:file URL reads the file from the assets folder inside the APK; the empty
            // loop spins on the calling thread until the read finishes, so the bytes written below
            // are complete.
            var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + dbName);// this is the path to your StreamingAssets in android
            while (!loadDb.isDone)
            {
            }
            // The file is written before the connection opens, so the connection below opens the
            // copied database.
            File.WriteAllBytes(dbPath, loadDb.bytes);
            loadDb.Dispose();

            Debug.Log("Database written");
        }

        _connection = new SQLiteConnection(dbPath);  //open database
        Debug.Log("Final PATH: " + dbPath);
    }

    public void CreateDB()
    {
        // Dropping before creating resets the table, so each call discards all existing Person
        // rows, including any added by CreatePerson.
        _connection.DropTable<Person>();
        _connection.CreateTable<Person>();

        _connection.InsertAll(new[]{
			new Person{
				Id = 1,
				Name = "Tom",
				Surname = "Perez",
				Age = 56},

			new Person{
				Id = 2,
				Name = "Fred",
				Surname = "Arthurson",
				Age = 16},

			new Person{
				Id = 3,
				Name = "John",
				Surname = "Doe",
				Age = 25},

			new Person{
				Id = 4,
				Name = "Roberto",
				Surname = "Brandvik",
				Age = 37}
		});
    }

    public IEnumerable<Person> GetPersons()
    {
        // Returns the table query itself; each enumeration runs the SQL against the database
        // again.
        return _connection.Table<Person>();
    }

    public IEnumerable<Person> GetPersonsNamedRoberto()
    {
        return _connection.Table<Person>().Where(x => x.Name == "Roberto");
    }

    public Person GetJohnny()
    {
        // Returns null until CreatePerson has inserted a row named Johnny.
        return _connection.Table<Person>().Where(x => x.Name == "Johnny").FirstOrDefault();
    }

    public Person CreatePerson()
    {
        var p = new Person
        {
            Name = "Johnny",
            Surname = "Mnemonic",
            Age = 21
        };
        // Each call inserts another Johnny row; GetJohnny returns whichever one FirstOrDefault
        // meets first.
        _connection.Insert(p);
        return p;
    }

    public IEnumerable<wordlist_se> GetWords()
    {
        return _connection.Table<wordlist_se>();
    }

    public int GetTotalWords()
    {
        // The language setting is an int compared against LanguageEnum values; any other value
        // falls through to 0.
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                return _connection.Table<wordlist_se>().Count();
            case (int)LanguageEnum.US:
                return _connection.Table<wordlist_enus>().Count();
            case (int)LanguageEnum.NL:
                return _connection.Table<wordlist_nl>().Count();
            case (int)LanguageEnum.DK:
                return _connection.Table<wordlist_dk>().Count();
            case (int)LanguageEnum.NO:
                return _connection.Table<wordlist_no>().Count();

        }

        return 0;
    }

    public wordlist GetAWord(string word)
    {
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                // Prefix match: returns the first stored word beginning with word, or null; the ?.
                // keeps the log line from throwing on null.
                var sw = _connection.Table<wordlist_se>().Where(x => x.theword.StartsWith(word)).FirstOrDefault();
                Debug.Log("wordx " + sw?.theword);
                return sw;
            case (int)LanguageEnum.US:
                return _connection.Table<wordlist_enus>().Where(x => x.theword.StartsWith(word)).FirstOrDefault();

            case (int)LanguageEnum.NL:
                return _connection.Table<wordlist_nl>().Where(x => x.theword.StartsWith(word)).FirstOrDefault();

            case (int)LanguageEnum.DK:
                return _connection.Table<wordlist_dk>().Where(x => x.theword.StartsWith(word)).FirstOrDefault();

            case (int)LanguageEnum.NO:
                return _connection.Table<wordlist_no>().Where(x => x.theword.StartsWith(word)).FirstOrDefault();
        }
        return null;
    }

    public wordlist GetRandomWord(string startWith)
    {

        Debug.Log(" Start with " + startWith);
        // Every language branch overwrites this object or returns, so a missing id yields null
        // rather than an empty wordlist.
        wordlist word = new wordlist();
        int randId = 0;
        switch (WordSettings.currentSelectLanguage)
        {

            case (int)LanguageEnum.Swedish:
                if (string.IsNullOrEmpty(startWith))
                {
                    var sweLength = _connection.Table<wordlist_se>().Count();
                    // Next has an exclusive upper bound, so 500 rows give ids 1 to 500; if ids are
                    // not exactly 1 to the row count, the lookup below can return null.
                    randId = new System.Random().Next(1, sweLength + 1);
                }
                else
                {
                    // The id range comes from the per-letter bounds in DictFromTo; because the
                    // upper bound is exclusive, the id stored under DictToSE itself is never
                    // picked.
                    randId = new System.Random().Next(DictFromTo.DictFromSE[startWith], DictFromTo.DictToSE[startWith]);
                }
                word = _connection.Table<wordlist_se>().Where(x => x.id == randId).FirstOrDefault();
                break;
            // The remaining languages repeat the Swedish pattern with their own table and bound
            // dictionaries.
            case (int)LanguageEnum.US:
                if (string.IsNullOrEmpty(startWith))
                {
                    var usLength = _connection.Table<wordlist_enus>().Count();
                    randId = new System.Random().Next(1, usLength + 1);
                }
                else
                {
                    randId = new System.Random().Next(DictFromTo.DictFromUS[startWith], DictFromTo.DictToUS[startWith]);
                }
                word = _connection.Table<wordlist_enus>().Where(x => x.id == randId).FirstOrDefault();
                break;
            case (int)LanguageEnum.NL:
                if (string.IsNullOrEmpty(startWith))
                {
                    var nlLength = _connection.Table<wordlist_nl>().Count();
                    randId = new System.Random().Next(1, nlLength + 1);
                }
                else
                {
                    randId = new System.Random().Next(DictFromTo.DictFromNL[startWith], DictFromTo.DictToNL[startWith]);
                }
                word = _connection.Table<wordlist_nl>().Where(x => x.id == randId).FirstOrDefault();
                break;
            case (int)LanguageEnum.DK:
                if (string.IsNullOrEmpty(startWith))
                {
                    var length = _connection.Table<wordlist_dk>().Count();
                    randId = new System.Random().Next(1, length + 1);
                }
                else
                {
                    randId = new System.Random().Next(DictFromTo.DictFromDK[startWith], DictFromTo.DictToDK[startWith]);
                }
                word = _connection.Table<wordlist_dk>().Where(x => x.id == randId).FirstOrDefault();
                break;
            case (int)LanguageEnum.NO:
                if (string.IsNullOrEmpty(startWith))
                {
                    var length = _connection.Table<wordlist_no>().Count();
                    randId = new System.Random().Next(1, length + 1);
                }
                else
                {
                    randId = new System.Random().Next(DictFromTo.DictFromNO[startWith], DictFromTo.DictToNO[startWith]);
                }
                word = _connection.Table<wordlist_no>().Where(x => x.id == randId).FirstOrDefault();
                Debug.Log("W ord " + word);
                break;
            default:
                // Unknown language ids return null without touching the database.
                return null;
        }
        return word;
    }

    public wordlist CheckWord(string inputWord)
    {
        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                // Exact equality, so a non-null result means inputWord is a stored word; null
                // means it is not.
                return _connection.Table<wordlist_se>().Where(x => x.theword == inputWord).FirstOrDefault();
            case (int)LanguageEnum.US:
                return _connection.Table<wordlist_enus>().Where(x => x.theword == inputWord).FirstOrDefault();
            case (int)LanguageEnum.NL:
                return _connection.Table<wordlist_nl>().Where(x => x.theword == inputWord).FirstOrDefault();
            case (int)LanguageEnum.DK:
                return _connection.Table<wordlist_dk>().Where(x => x.theword == inputWord).FirstOrDefault();
            case (int)LanguageEnum.NO:
                return _connection.Table<wordlist_no>().Where(x => x.theword == inputWord).FirstOrDefault();
        }
        return null;
    }

    public List<wordlist> GetWordWithTiles(string inputWord, string startChar)
    {


        switch (WordSettings.currentSelectLanguage)
        {
            // The query keeps words beginning with startChar (single quotes doubled, null treated
            // as empty, so 'o'k' becomes 'o''k%') whose bignumber divides the inputWord number,
            // longest 20 first.
            case (int)LanguageEnum.Swedish:
                var se = new Assets.Scripts.SwedishAlphabetProvider();
                Debug.Log("inputword " + inputWord);
                var bignumberSe = se.GetPrime(inputWord);
                var qry = string.Format("Select * from wordlist_se where " +
                  " theword LIKE '{0}%' AND {1}%bignumber=0" +
                  "  order by thelen " +
                  " DESC limit 20", (startChar ?? string.Empty).Replace("'", "''"), bignumberSe);
                Debug.Log(qry);
                return _connection.Query<wordlist>(qry);
            case (int)LanguageEnum.US:
                var en = new Assets.Scripts.EnglishAlphabetProvider();
                Debug.Log("Word " + inputWord);
                var bignumber = en.GetPrime(inputWord);
                var qry2 = string.Format("Select * from wordlist_enus where " +
                  " theword LIKE '{0}%' AND {1}%bignumber=0" +
                  " order by thelen" +
                  " DESC limit 20", (startChar ?? string.Empty).Replace("'", "''"), bignumber);
                return _connection.Query<wordlist>(qry2);
            case (int)LanguageEnum.NL:
                var nl = new Assets.Scripts.DutchAlphabetProvider();
                var qry3 = string.Format("Select * from wordlist_nl where " +
                  " theword LIKE '{0}%' AND {1}%bignumber=0" +
                  "  order by thelen " +
                  " DESC limit 20", (startChar ?? string.Empty).Replace("'", "''"), nl.GetPrime(inputWord));

                return _connection.Query<wordlist>(qry3);
            case (int)LanguageEnum.DK:
                var dk = new Assets.Scripts.DanishAlphabetProvider();
                var qry4 = string.Format("Select * from wordlist_dk where " +
                  " theword LIKE '{0}%' AND {1}%bignumber=0" +
                  " order by thelen" +
                  " DESC limit 20", (startChar ?? string.Empty).Replace("'", "''"), dk.GetPrime(inputWord));
                return _connection.Query<wordlist>(qry4);
            case (int)LanguageEnum.NO:
                var no = new Assets.Scripts.NorwegianAlphabetProvider();
                var qry5 = string.Format("Select * from wordlist_no where " +
                 " theword LIKE '{0}%' AND {1}%bignumber=0" +
                   "  order by thelen " +
                 " DESC limit 20", (startChar ?? string.Empty).Replace("'", "''"), no.GetPrime(inputWord));
                return _connection.Query<wordlist>(qry5);
        }
        // Reached only for an unknown language id.
        return null;

    }

    /// <param name="inputTiles">User input</param>
    /// <param name="inputBoards">Use input</param>
    /// <param name="startChar">Option 1 param--> user input in input boxes.</param>
    /// <param name="endChar">Option 2 param--> user input in input boxes.</param>
    /// <param name="inputLength">Option 3 param--> user input in input field --> length of word.</param>
    public List<wordlist> GetWordWithTilesAndBoards(string inputTiles, string inputBoards, string startChar, string endChar, string inputLength)
    {
        // Each branch passes its table name and matching alphabet provider to QueryBuilder, so all
        // languages share one query shape; only some branches log it.
        string qry = string.Empty;

        switch (WordSettings.currentSelectLanguage)
        {
            case (int)LanguageEnum.Swedish:
                var se = new Assets.Scripts.SwedishAlphabetProvider();
                qry = QueryBuilder("wordlist_se", se, inputTiles, inputBoards, startChar, endChar, inputLength);
                Debug.Log(qry);
                return _connection.Query<wordlist>(qry);

            case (int)LanguageEnum.US:
                var en = new Assets.Scripts.EnglishAlphabetProvider();
                qry = QueryBuilder("wordlist_enus", en, inputTiles, inputBoards, startChar, endChar, inputLength);
                Debug.Log(qry);
                return _connection.Query<wordlist>(qry);
            case (int)LanguageEnum.NL:
                var nl = new Assets.Scripts.DutchAlphabetProvider();
                qry = QueryBuilder("wordlist_nl", nl, inputTiles, inputBoards, startChar, endChar, inputLength);
                Debug.Log(qry);
                return _connection.Query<wordlist>(qry);
            case (int)LanguageEnum.DK:
                var dk = new Assets.Scripts.DanishAlphabetProvider();
                qry = QueryBuilder("wordlist_dk", dk, inputTiles, inputBoards, startChar, endChar, inputLength);
                return _connection.Query<wordlist>(qry);
            case (int)LanguageEnum.NO:
                var no = new Assets.Scripts.NorwegianAlphabetProvider();
                qry = QueryBuilder("wordlist_no", no, inputTiles, inputBoards, startChar, endChar, inputLength);
                return _connection.Query<wordlist>(qry);
        }
        return null;
    }

    /// <summary>
    /// Builds the full SQL text from up to three optional filters: a GLOB letter pattern, a
    /// divisibility test on the tile number, and a word-length condition, ending with an order and
    /// a limit of 50.
    /// </summary>
    private string QueryBuilder(string tableName, Assets.Scripts.IAlphabetProvider alphabetProvider, string inputTiles, string inputBoards, string startChar, string endChar, string inputLength)
    {
        Debug.Log("inputword " + inputTiles);
        //These strings build up the main query. It could have been done in more efficient way but here its building up all parameters together. 

        string qry = string.Format("Select * from  {0} where ", tableName);

        // Only the first character is kept, uppercased: "abc" becomes "A"; null or empty becomes
        // "".
        string startLetter = string.IsNullOrEmpty(startChar) ? string.Empty : startChar.ToUpper()[0].ToString();
        string endLetter = string.IsNullOrEmpty(endChar) ? string.Empty : endChar.ToUpper()[0].ToString();


        // Board letters are kept whole and uppercased, unlike the single start and end letters.
        string boardLetters = string.IsNullOrEmpty(inputBoards) ? string.Empty : inputBoards.ToUpper();

        // SQLite GLOB is case-sensitive with * as wildcard, so start "b", boards "ar", end "s"
        // give 'B*AR*S': starts with B, contains AR as a run, ends with S.
        string letterPattern = string.Format(" theword GLOB '{0}*{1}*{2}' AND ", startLetter.Replace("'", "''"), boardLetters.Replace("'", "''"), endLetter.Replace("'", "''"));

        //Only append startchar and endchar when either is available
        if (startLetter.Length + endLetter.Length + boardLetters.Length > 0)
        {
            qry += letterPattern;
        }
        if (!string.IsNullOrEmpty(inputTiles))
        {
            // The tile number is multiplied by the numbers for board, start and end letters, so
            // letters already fixed on the board count as available in the divisibility test.
            var bignumber = alphabetProvider.GetPrime(inputTiles);
            //Consider board text as well
            if (!string.IsNullOrEmpty(inputBoards))
            {
                bignumber *= alphabetProvider.GetPrime(inputBoards);
            }
            if (!string.IsNullOrEmpty(startLetter))
            {
                bignumber *= alphabetProvider.GetPrime(startLetter);
            }
            if (!string.IsNullOrEmpty(endLetter))
            {
                bignumber *= alphabetProvider.GetPrime(endLetter);
            }
            // With a '?' the test becomes an OR over every entry of the provider's dictionary,
            // e.g. "( N*a%bignumber=0 OR N*b%bignumber=0 ... )", so a word may use one letter
            // beyond the given ones.
            if (inputTiles.Contains("?"))
            {
                qry += " ( ";
                int iCounter = 0;
                //If input has ? symbol, then take any possiblity from letter set.
                foreach (var kvp in alphabetProvider.GetPrimeDict())
                {
                    //Only apply "OR" when its not initial item.
                    if (iCounter > 0)
                    {
                        qry += " OR ";
                    }
                    qry += string.Format("{0}*{1}%bignumber=0", bignumber, kvp.Value);
                    iCounter++;
                }
                qry += " ) ";
            }
            else
            {
                // Without a wildcard, a row matches only when its bignumber is no larger than the
                // number and divides it exactly.
                qry += string.Format(" {0} >= bignumber AND {0}%bignumber=0  ", bignumber);
            }
        }

        //Append length if length is available
        if (!string.IsNullOrEmpty(inputLength))
        {
            int lengthInt = -1;
            //Is it a single number and not a null value
            if (inputLength.Length == 1)
            {
                // A single character can only parse to 0 through 9, so the range check accepts 1
                // to 9; "0" and non-digits add no filter.
                if (Int32.TryParse(inputLength, out lengthInt))
                {
                    if (lengthInt > 0 && lengthInt < 13)
                        qry += string.Format(" AND thelen= {0} ", lengthInt);
                }
            }
            else
            {
                //Is it a range, with two numbers that are separated by - 
                //Lets split the string and check it
                if (inputLength.Contains("-"))
                {
                    // "3-7" becomes BETWEEN 3 AND 7; "12" has no dash and "1-2-3" splits into
                    // three parts, so both add no length filter.
                    var strArr = inputLength.Split('-');
                    if (strArr.Length == 2)
                    {
                        int startLength = -1;
                        int endLength = -1;
                        if (Int32.TryParse(strArr[0], out startLength) && Int32.TryParse(strArr[1], out endLength))
                        {
                            //Add new filter
                            qry += string.Format(" AND thelen BETWEEN {0} AND {1} ", startLength, endLength);
                        }
                    }
                }
            }
        }

        // Longest words come first, capped at 50 rows, unlike the limit of 20 in GetWordWithTiles.
        qry += " order by thelen " +
                  " DESC limit 50";
        return qry;

    }



}
