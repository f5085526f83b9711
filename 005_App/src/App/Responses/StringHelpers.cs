using System;

namespace App.Responses
{
    internal static class StringHelpers
    {
        /// <summary>
        /// String representing a new line for this OS.
        /// </summary>
        internal static string NewLine
        {
            get
            {
                // Environment.NewLine depends on the platform, so text built with it differs
                // between Windows and other systems.
                return Environment.NewLine;
            }
        }

        /// <summary>
        /// Removes <see cref="string"/> from position to end of the string.
        /// <example>
        /// string result = "Hello".Remove(2); //returns He.
        /// string result = "Hello".Remove(4); //returns Hell.
        /// </example>
        /// </summary>
        /// <param name="s"><see cref="string"/> to be removed from.</param>
        /// <param name="start">Start position to remove from.</param>
        internal static string Truncate(string s, int start)
        {
            // Keeps the first start characters, so "Hello" with start 2 gives "He". start must lie
            // between 0 and the length, else Remove throws.
            return s.Remove(start, s.Length - start);
        }
    }
}
