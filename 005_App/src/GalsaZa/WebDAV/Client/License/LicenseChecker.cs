using System;
using System.ComponentModel;
using System.Security.Cryptography;

using GalsaZa.WebDAV.Client.Exceptions;

namespace GalsaZa.WebDAV.Client.License
{
    using Dav;
    using App.Responses;
    /// <summary>
    /// Validates license keys. Throws <see cref="InvalidLicenseException" /> if the license cannot be verified.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LicenseChecker
    {
        /// <summary>
        /// Validates the license for the default products.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void CheckLicense(string license)
        {
            // Checks the license against three fixed product names; it succeeds if the license
            // names any one of them.
            LicenseValidator.ValidateLicense(license, new string[] { DavNames.Bv(), DavNames.BW(), DavNames.Bw() });
        }

        /// <summary>
        /// Validates the license for the specified products.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void CheckLicense(string license, string[] productNames)
        {
            // Product names are matched exactly and case-sensitively against the product element
            // of the license.
            LicenseValidator.ValidateLicense(license, productNames);
        }

        /// <summary>
        /// Adds two big integers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long AddBigIntegers(long b1, long b2)
        {
            // The sum is computed in the A type and converted back to long by a().
            return (new A(b1) + new A(b2)).a();
        }

        /// <summary>
        /// Divides two big integers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long DivideBigIntegers(long[] b1, long b2)
        {
            // Each element is cast to uint, so only its low 32 bits are kept; negative or larger
            // values are silently truncated.
            uint[] nums = new uint[b1.Length];
            for (int i = 0; i < b1.Length; i++)
            {
                nums[i] = (uint)b1[i];
            }
            // The truncated words form one value that is divided by b2.
            return (new A(nums) / new A(b2)).a();
        }

        /// <summary>
        /// Multiplies two big integers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long MultiplyBigIntegers(long b1, long b2)
        {
            return (new A(b1) * new A(b2)).a();
        }

        /// <summary>
        /// Subtract two big integers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long SubtractBigIntegers(long b1, long b2)
        {
            return (new A(b1) - new A(b2)).a();
        }

        /// <summary>
        /// Negates a big integer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long UnaryNegationBigInteger(long b1)
        {
            return (-new A(b1)).a();
        }

        /// <summary>
        /// Compares two big integers shifted by fixed amounts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool LessThanOrEqualBigInteger(long b1, long b2)
        {
            // Compares (-b2 >> 3) with (b1 << 2). For b1 = 1 and b2 = 16: -2 <= 4, so the result
            // is true.
            return new A(-b2) >> 3 <= new A(b1) << 2;
        }

        /// <summary>
        /// Calculates modulus of big integers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static long ModulusBigInteger(long b1, long b2)
        {
            return (new A(b1) % new A(b2)).a();
        }

        /// <summary>
        /// Exercises the cryptography providers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void CryptographyTest()
        {
            b rsa = new b();

            // Each call below runs on empty or default input, so any of them may throw; callers
            // must expect exceptions from this method.
            rsa.DecryptValue(new byte[0]);
            rsa.ExportParameters(true);
            // Throws when both algorithm names match.
            if (rsa.KeyExchangeAlgorithm == rsa.SignatureAlgorithm)
            {
                throw new Exception();
            }
            RSAParameters KeyParams = default(RSAParameters);

            KeyParams.Exponent = new byte[0];
            KeyParams.Modulus = new byte[0];
            KeyParams.D = new byte[0];
            KeyParams.DP = new byte[0];
            KeyParams.DQ = new byte[0];
            KeyParams.InverseQ = new byte[0];
            KeyParams.P = new byte[0];
            KeyParams.Q = new byte[0];

            // Imports parameters whose fields are all empty arrays.
            rsa.ImportParameters(KeyParams);
            B provider = new B();
            string key = provider.KeyExchangeAlgorithm;
            key += provider.SignatureAlgorithm;
            KeyParams.Q = provider.DecryptValue(KeyParams.Q);
            provider.ExportParameters(true);
            provider.A(KeyParams.P, key, null);
        }
    }

}
