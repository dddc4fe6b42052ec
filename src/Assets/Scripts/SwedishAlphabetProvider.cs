/*
 * Scores words in a 29-letter Swedish set ordered Ä, Å, Ö after Z. GetPoint and GetPrime both
 * upper-case the word first. GetPoint sums point values, while GetPrime multiplies distinct
 * primes, so words with the same letters in any order share one product. GetAlphabet yields only
 * A–Z.
 */
using System;
using System.Collections.Generic;
namespace Assets.Scripts
{
    public class SwedishAlphabetProvider : IAlphabetProvider
    {
        #region Consts and variables
        private const string SwedishAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZÄÅÖ";

        private Dictionary<Char, int> SwedishPoint = new Dictionary<char, int>
        {
            {'A', 1},
            {'B', 3},
            {'C', 8},
            {'D', 1},
            {'E', 1},
            {'F', 3},
            {'G', 2},
            {'H', 3},
            {'I', 1},
            {'J', 7},
            {'K', 3},
            {'L', 2},
            {'M', 3},
            {'N', 1},
            {'O', 2},
            {'P', 4},
            {'Q', 8},
            {'R', 1},
            {'S', 1},
            {'T', 1},
            {'U', 4},
            {'V', 3},
            {'W', 8},
            {'X', 8},
            {'Y', 7},
            {'Z', 8},
            {'Ä', 4},
            {'Ö', 4},
            {'Å', 4}
        };


        /// <summary>
        /// Public, unlike the point table, so outside code can read or change it directly as well
        /// as through GetPrimeDict.
        /// </summary>
        public Dictionary<Char, int> Prime = new Dictionary<char, int>
        {
            {'A', 2},
            {'B', 89},
            {'C', 71},
            {'D', 19},
            {'E', 3},
            {'F', 67},
            {'G', 37},
            {'H', 43},
            {'I', 17},
            {'J', 97},
            {'K', 41},
            {'L', 23},
            {'M', 31},
            {'N', 7},
            {'O', 29},
            {'P', 79},
            {'Q', 109},
            {'R', 11},
            {'S', 13},
            {'T', 5},
            {'U', 61},
            {'V', 53},
            {'W', 113},
            {'X', 103},
            {'Y', 101},
            {'Z', 107},
            {'Ä', 59},
            {'Ö', 83},
            {'Å', 73}
        };

        #endregion


        public IEnumerable<Char> GetAlphabet()
        {
            for (char c = 'A'; c <= 'Z'; c++)
            {
                yield return c;
            }
        }

        public IEnumerable<Char> GetSwedishAlphabet()
        {
            foreach (char c in SwedishAlphabet)
            {
                yield return c;
            }
        }


        /// <summary>
        /// Example: "tå" becomes "TÅ" and scores 1+4 = 5. An empty word scores 0, and any character
        /// not in the table, such as a space, throws KeyNotFoundException.
        /// </summary>
        public int GetPoint(string theWord)
        {

            int point = 0;
            foreach (char c in theWord.ToUpper())
            {
                point += SwedishPoint[c];
            }


            return point;
        }

        /// <summary>
        /// Unlisted characters are skipped rather than throwing. "at" and "ta" both become 2 × 5 =
        /// 10, an empty word gives 1, and an overflowing product wraps silently when unchecked.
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





        /// <summary>
        /// Returns the same Prime instance, not a copy.
        /// </summary>
        public Dictionary<char, int> GetPrimeDict()
        {
            return Prime;
        }
    }
}
