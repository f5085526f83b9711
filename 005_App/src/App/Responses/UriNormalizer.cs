/*
 * Percent-encodes eight characters in a string or a URI's original text, leaving everything else,
 * including existing % signs, untouched.
 */
using System;

namespace App.Responses
{
    internal static class UriNormalizer
    {
        public static string Normalize(string value)
        {
            return value.Replace("\\", "%5C")
                .Replace("#", "%23")
                .Replace("^", "%5E")
                .Replace("{", "%7B")
                .Replace("}", "%7D")
                .Replace("[", "%5B")
                .Replace("]", "%5D")
                .Replace("|", "%7C");
        }

        public static Uri Normalize(Uri uri)
        {
            // new Uri throws UriFormatException if the result is not an absolute URI.
            return new Uri(Normalize(uri.OriginalString));
        }
    }
}
