/*
 * Declares an alphabet source: its letters, an int and a ulong value per word, and a
 * character-to-int table.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public interface IAlphabetProvider
    {
        IEnumerable<char> GetAlphabet();

        int GetPoint(string theWord);
        ulong GetPrime(string theWord);
        Dictionary<char, int> GetPrimeDict();
    }

}
