/*
 * Computes a 32-bit FNV-1a hash over a string's chars, and a null string hashes to 0.
 */
namespace App.Responses
{
    internal sealed class Fnv1aHasher
    {
        internal static uint Hash(string s)
        {
            uint result = default(uint);

            if (s != null)
            {
                // An empty string returns this offset basis unchanged, unlike null.
                result = 2166136261;
                for (int i = 0; i < s.Length; i++)
                {
                    result = (s[i] ^ result) * 16777619;
                }
            }

            return result;
        }
    }
}
