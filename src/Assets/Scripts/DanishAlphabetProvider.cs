/*
 * Scores words in a 29-letter Danish set using two per-letter tables. GetPoint sums the point
 * values of the upper-cased word, while GetPrime multiplies distinct primes, so words with the
 * same letters in any order share one product. GetAlphabet yields only A–Z, while
 * GetDanishAlphabet adds Æ, Ø and Å.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class DanishAlphabetProvider : IAlphabetProvider
    {
        #region Consts and variables

        private const string DanishAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZÆØÅ";

        private Dictionary<Char, int> DanishPoint = new Dictionary<char, int>
        {
            {'A', 1},
            {'B', 3},
            {'C', 8},
            {'D', 2},
            {'E', 1},
            {'F', 3},
            {'G', 3},
            {'H', 4},
            {'I', 3},
            {'J', 4},
            {'K', 3},
            {'L', 2},
            {'M', 4},
            {'N', 1},
            {'O', 2},
            {'P', 4},
            {'Q', 8},
            {'R', 1},
            {'S', 2},
            {'T', 2},
            {'U', 3},
            {'V', 4},
            {'W', 8},
            {'X', 8},
            {'Y', 4},
            {'Z', 9},
            {'Æ', 4},
            {'Ø', 4},
            {'Å', 4}
        };

        /// <summary>
        /// Each of the 29 letters maps to a different prime, so different letter multisets give
        /// different products until the ulong range is exceeded.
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

        public IEnumerable<Char> GetDanishAlphabet()
        {
            foreach (char c in DanishAlphabet)
            {
                yield return c;
            }
        }

        /// <summary>
        /// Example: "ost" becomes "OST" and scores 2+2+2 = 6. An empty word scores 0, and a
        /// character absent from the table, such as a space, throws KeyNotFoundException.
        /// </summary>
        public int GetPoint(string theWord)
        {
            int point = 0;
            foreach (char c in theWord.ToUpper() )
            {
                point += DanishPoint[c];
            }
            return point;
        }

        /// <summary>
        /// Example: "TO" and "OT" both give 5 × 29 = 145. The word is not upper-cased, so
        /// lower-case and other unlisted characters are skipped, and an empty word gives 1.
        /// </summary>
        public ulong GetPrime(string theWord)
        {
            ulong prime = 1;
            foreach (char c in theWord)
            {
                if (Prime.ContainsKey(c))
                {
                    // ulong multiplication wraps silently when unchecked, so a very long word no
                    // longer gets a unique product.
                    prime *= (ulong)Prime[c];
                }
            }
            return prime;
        }


        /// <summary>
        /// Returns the table itself, so changes a caller makes alter later GetPrime results.
        /// </summary>
        public Dictionary<char, int> GetPrimeDict()
        {
            return Prime;
        }

        #endregion

    }
}
