using System;
using System.Collections.Generic;
namespace Assets.Scripts
{
    /// <summary>
    /// Letter scores and anagram keys for Dutch, A–Z. The smallest primes go to the commonest
    /// letters of the word list, so common words get small keys.
    /// </summary>
    public class DutchAlphabetProvider : IAlphabetProvider
    {
        #region Consts and variables

        private Dictionary<Char, int> DutchPoint = new Dictionary<char, int>
        {
            {'A', 1},
            {'B', 3},
            {'C', 5},
            {'D', 2},
            {'E', 1},
            {'F', 4},
            {'G', 3},
            {'H', 4},
            {'I', 1},
            {'J', 4},
            {'K', 3},
            {'L', 3},
            {'M', 3},
            {'N', 1},
            {'O', 1},
            {'P', 3},
            {'Q', 10},
            {'R', 2},
            {'S', 2},
            {'T', 2},
            {'U', 4},
            {'V', 4},
            {'W', 5},
            {'X', 8},
            {'Y', 8},
            {'Z', 4}
        };

        private Dictionary<Char, int> Prime = new Dictionary<char, int>
        {
            {'A', 3},
            {'B', 53},
            {'C', 79},
            {'D', 29},
            {'E', 2},
            {'F', 71},
            {'G', 37},
            {'H', 61},
            {'I', 17},
            {'J', 67},
            {'K', 31},
            {'L', 23},
            {'M', 47},
            {'N', 7},
            {'O', 13},
            {'P', 41},
            {'Q', 101},
            {'R', 11},
            {'S', 19},
            {'T', 5},
            {'U', 43},
            {'V', 59},
            {'W', 73},
            {'X', 97},
            {'Y', 89},
            {'Z', 83}
        };

        #endregion

        public IEnumerable<Char> GetAlphabet()
        {
            for (char c = 'A'; c <= 'Z'; c++)
            {
                yield return c;
            }
        }

        public int GetPoint(string theWord)
        {
            int point = 0;
            foreach (char c in theWord.ToUpper())
            {
                point += DutchPoint[c];
            }
            return point;
        }

        /// <summary>
        /// Letters in any order give the same product, so anagrams share a key. Characters not in
        /// Prime are skipped, and an empty word gives 1.
        /// </summary>
        public ulong GetPrime(string theWord)
        {
            ulong prime = 1;
            foreach (char c in theWord.ToUpper())
            {
                if (Prime.ContainsKey(c))
                {
                    prime *= (ulong)Prime[c];
                }
            }
            return prime;
        }

        public Dictionary<char, int> GetPrimeDict()
        {
            return Prime;
        }
    }
}
