/*
 * Offers an assertion whose calls compile away unless DEBUG is defined, and otherwise throw a
 * plain Exception on false.
 */
namespace Assets.Scripts
{
    using System;
    using UnityEngine;

    public class DebugUtils
    {
        [System.Diagnostics.Conditional("DEBUG")]
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                throw new Exception();
            }
        }
    }

}
