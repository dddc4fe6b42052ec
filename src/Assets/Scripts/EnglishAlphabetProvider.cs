using System;
using System.Collections.Generic;
namespace Assets.Scripts
{
    /// <summary>
    /// Letter scores and anagram keys for English, A–Z. The smallest primes go to the commonest
    /// letters of the word list, so common words get small keys.
    /// </summary>
    public class EnglishAlphabetProvider : IAlphabetProvider
    {
        #region Consts and variables

        private Dictionary<Char, int> EnglishPoint = new Dictionary<char, int>
        {
            {'A', 1},
            {'B', 3},
            {'C', 3},
            {'D', 2},
            {'E', 1},
            {'F', 4},
            {'G', 2},
            {'H', 4},
            {'I', 1},
            {'J', 8},
            {'K', 5},
            {'L', 1},
            {'M', 3},
            {'N', 1},
            {'O', 1},
            {'P', 3},
            {'Q', 10},
            {'R', 1},
            {'S', 1},
            {'T', 1},
            {'U', 1},
            {'V', 4},
            {'W', 4},
            {'X', 8},
            {'Y', 4},
            {'Z', 10}
        };

        private Dictionary<Char, int> Prime = new Dictionary<char, int>
        {
            {'A', 7},
            {'B', 59},
            {'C', 31},
            {'D', 29},
            {'E', 2},
            {'F', 67},
            {'G', 41},
            {'H', 53},
            {'I', 5},
            {'J', 97},
            {'K', 71},
            {'L', 23},
            {'M', 47},
            {'N', 17},
            {'O', 19},
            {'P', 43},
            {'Q', 101},
            {'R', 11},
            {'S', 3},
            {'T', 13},
            {'U', 37},
            {'V', 79},
            {'W', 73},
            {'X', 89},
            {'Y', 61},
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
                point += EnglishPoint[c];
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
