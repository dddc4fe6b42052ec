/*
 * Scores words in a 29-letter Norwegian set using a point table and a table of distinct primes.
 * GetPoint sums each character's points as given, while GetPrime multiplies each listed
 * character's prime, so anagrams share one product. GetAlphabet yields only A–Z, and
 * GetNorwegianAlphabet adds Æ, Ø and Å.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class NorwegianAlphabetProvider : IAlphabetProvider
    {
        #region Consts and variables
        private const string NorwegianAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZÆØÅ";

        private Dictionary<Char, int> NorwegianPoint = new Dictionary<char, int>
        {
            {'A', 1},
            {'B', 4},
            {'C', 10},
            {'D', 1},
            {'E', 1},
            {'F', 2},
            {'G', 4},
            {'H', 3},
            {'I', 2},
            {'J', 4},
            {'K', 3},
            {'L', 2},
            {'M', 2},
            {'N', 1},
            {'O', 3},
            {'P', 4},
            {'Q', 8},
            {'R', 1},
            {'S', 1},
            {'T', 1},
            {'U', 4},
            {'V', 3},
            {'W', 10},
            {'X', 8},
            {'Y', 8},
            {'Z', 8},
            {'Æ', 8},
            {'Ø', 4},
            {'Å', 4}
        };

        /// <summary>
        /// Same prime for each letter as the Danish provider's table.
        /// </summary>
        private Dictionary<Char, int> Prime = new Dictionary<char, int>
        {
            {'A', 11},
            {'B', 71},
            {'C', 89},
            {'D', 19},
            {'E', 2},
            {'F', 61},
            {'G', 31},
            {'H', 47},
            {'I', 13},
            {'J', 73},
            {'K', 37},
            {'L', 23},
            {'M', 41},
            {'N', 3},
            {'O', 29},
            {'P', 59},
            {'Q', 109},
            {'R', 7},
            {'S', 17},
            {'T', 5},
            {'U', 53},
            {'V', 43},
            {'W', 97},
            {'X', 107},
            {'Y', 83},
            {'Z', 103},
            {'Æ', 101},
            {'Ø', 79},
            {'Å', 67}
        };
        #endregion

        #region Provider interface

        public IEnumerable<Char> GetAlphabet()
        {
            for (char c = 'A'; c <= 'Z'; c++)
            {
                yield return c;
            }
        }

        public IEnumerable<Char> GetNorwegianAlphabet()
        {
            foreach (char c in NorwegianAlphabet)
            {
                yield return c;
            }
        }

        /// <summary>
        /// The word is looked up as given, with no upper-casing, so only upper-case letters score.
        /// "SOL" gives 1+3+2 = 6, while "sol", a space or any unlisted character throws
        /// KeyNotFoundException, and an empty word gives 0.
        /// </summary>
        public int GetPoint(string theWord)
        {
            int point = 0;
            foreach (char c in theWord)
            {
                point += NorwegianPoint[c];
            }
            return point;
        }

        /// <summary>
        /// Unlisted characters, including lower-case letters, are skipped. "NE" and "EN" both give
        /// 3 × 2 = 6, and an empty word gives 1. The ulong product wraps silently when unchecked
        /// once it grows too large.
        /// </summary>
        public ulong GetPrime(string theWord)
        {
            ulong prime = 1;
            foreach (char c in theWord)
            {
                if (Prime.ContainsKey(c))
                {
                    prime *= (ulong)Prime[c];
                }
            }
            return prime;
        }


        /// <summary>
        /// Hands back the live table, so a caller's edits change later GetPrime results.
        /// </summary>
        public Dictionary<char, int> GetPrimeDict()
        {
            return Prime;
        }

        #endregion
    }
}
