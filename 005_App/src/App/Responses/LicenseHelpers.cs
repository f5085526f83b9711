using System;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Security.Cryptography;
using System.Globalization;

namespace App.Responses
{
    /// <summary>
    /// Signed integer of any size.
    /// </summary>
    internal sealed class A
    {
        private readonly BigInteger value;

        private A(BigInteger value) => this.value = value;

        public A(long value) : this(new BigInteger(value))
        {
        }

        /// <summary>
        /// A non-negative value from 32-bit words, least significant word first.
        /// </summary>
        public A(uint[] words)
        {
            for (int i = words.Length - 1; i >= 0; i--)
                value = (value << 32) | words[i];
        }

        public static A operator +(A x, A y) => new A(x.value + y.value);
        public static A operator -(A x, A y) => new A(x.value - y.value);
        public static A operator *(A x, A y) => new A(x.value * y.value);
        public static A operator /(A x, A y) => new A(x.value / y.value);
        public static A operator %(A x, A y) => new A(x.value % y.value);
        public static A operator -(A x) => new A(-x.value);
        public static A operator >>(A x, int shift) => new A(x.value >> shift);
        public static A operator <<(A x, int shift) => new A(x.value << shift);
        public static bool operator <=(A x, A y) => x.value <= y.value;
        public static bool operator >=(A x, A y) => x.value >= y.value;

        /// <summary>
        /// The value as a long; throws <see cref="OverflowException"/> when it does not fit.
        /// </summary>
        public long a() => (long)value;

        internal static BigInteger FromBigEndian(byte[] bytes) => new BigInteger(Enumerable.Reverse(bytes).Concat(new byte[] { 0 }).ToArray());

        internal static byte[] ToBigEndian(BigInteger value, int length)
        {
            byte[] bytes = Enumerable.Reverse(value.ToByteArray()).SkipWhile(x => x == 0).ToArray();
            return new byte[Math.Max(0, length - bytes.Length)].Concat(bytes).ToArray();
        }
    }

    /// <summary>
    /// RSA key holder with the raw operations on the imported key.
    /// </summary>
    internal class b : RSA
    {
        protected RSAParameters Parameters;

        public override string KeyExchangeAlgorithm => "RSA-PKCS1-KeyEx";

        public override string SignatureAlgorithm => "http://www.w3.org/2000/09/xmldsig#rsa-sha1";

        public override void ImportParameters(RSAParameters parameters) => Parameters = parameters;

        public override RSAParameters ExportParameters(bool includePrivateParameters)
        {
            if (includePrivateParameters && Parameters.D == null)
                throw new CryptographicException();
            return includePrivateParameters ? Parameters : new RSAParameters { Exponent = Parameters.Exponent, Modulus = Parameters.Modulus };
        }

        /// <summary>
        /// value ^ D mod Modulus; needs the private key.
        /// </summary>
        public override byte[] DecryptValue(byte[] rgb) => Power(rgb, Parameters.D ?? throw new CryptographicException());

        /// <summary>
        /// value ^ Exponent mod Modulus.
        /// </summary>
        public override byte[] EncryptValue(byte[] rgb) => Power(rgb, Parameters.Exponent);

        private byte[] Power(byte[] rgb, byte[] exponent)
        {
            BigInteger modulus = A.FromBigEndian(Parameters.Modulus);
            return A.ToBigEndian(BigInteger.ModPow(A.FromBigEndian(rgb), A.FromBigEndian(exponent), modulus), Parameters.Modulus.Length);
        }
    }

    /// <summary>
    /// RSA signature check (PKCS #1 v1.5) with the public key.
    /// </summary>
    internal sealed class B : b
    {
        /// <summary>
        /// DigestInfo prefix of a SHA-1 digest.
        /// </summary>
        private static readonly byte[] Sha1DigestInfo = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 };

        /// <summary>
        /// True when signature is the signature of data with a SHA-1 hash; the hash is given as an
        /// instance or by name.
        /// </summary>
        public bool A(byte[] data, object hash, byte[] signature)
        {
            HashAlgorithm algorithm = hash as HashAlgorithm ?? HashAlgorithm.Create((string)hash) ?? throw new CryptographicException();
            if (algorithm.HashSize != 160)
                throw new CryptographicException();
            byte[] digest = algorithm.ComputeHash(data);
            int length = Parameters.Modulus.Length;
            byte[] expected = new byte[length];
            expected[1] = 1;
            for (int i = 2; i < length - Sha1DigestInfo.Length - digest.Length - 1; i++)
                expected[i] = 0xFF;
            Sha1DigestInfo.Concat(digest).ToArray().CopyTo(expected, length - Sha1DigestInfo.Length - digest.Length);
            return EncryptValue(signature).SequenceEqual(expected);
        }
    }

    /// <summary>
    /// Base of the 160-bit hash.
    /// </summary>
    internal abstract class C : HashAlgorithm
    {
        protected C()
        {
            HashSizeValue = 160;
        }
    }

    /// <summary>
    /// SHA-1 (through <see cref="Sha1Managed"/>).
    /// </summary>
    internal sealed class r : C
    {
        private readonly Sha1Managed sha1 = new Sha1Managed();

        protected override void HashCore(byte[] rgb, int start, int size) => sha1.TransformBlock(rgb, start, size, null, 0);

        protected override byte[] HashFinal()
        {
            sha1.TransformFinalBlock(new byte[0], 0, 0);
            return sha1.Hash;
        }

        public override void Initialize() => sha1.Initialize();
    }

    /// <summary>
    /// Build date of this assembly (the BuildDate metadata the project writes at build time), in
    /// the culture the licence dates use.
    /// </summary>
    internal static class D
    {
        internal static string A => DateTime.ParseExact(typeof(D).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(m => m.Key == "BuildDate").Value, "yyyy-MM-dd", CultureInfo.InvariantCulture)
            .ToString(CultureInfo.GetCultureInfo(Dav.DavNames.bB()));
    }
}
