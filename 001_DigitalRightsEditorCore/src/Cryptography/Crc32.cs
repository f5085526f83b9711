/*
 * Computes CRC-32 as a HashAlgorithm. A 256-entry table is built once from the reflected
 * polynomial, HashCore updates a running register one byte at a time, and HashFinal inverts the
 * register to give the checksum. The result is returned most significant byte first and also kept
 * in CrcValue.
 */
using System.Security.Cryptography;

namespace DigitalRightsEditor.Core.Cryptography
{
    /// <summary>
    /// Standard CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) as a <see cref="HashAlgorithm"/>.
    /// </summary>
    public class Crc32 : HashAlgorithm
    {
        private static readonly uint[] Table = CreateTable();

        /// <summary>
        /// Running register. It starts as all ones and Initialize resets it, so a second
        /// computation does not continue from the first.
        /// </summary>
        private uint _crc = 0xFFFFFFFF;

        public Crc32()
        {
            HashSizeValue = 32;
        }

        /// <summary>
        /// The CRC-32 of the last completed computation; kept after <see cref="HashAlgorithm.ComputeHash(byte[])"/> re-initialises the state.
        /// </summary>
        public uint CrcValue { get; private set; }

        public override void Initialize()
        {
            _crc = 0xFFFFFFFF;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                // The low byte of the register XOR the input byte selects the table entry. The
                // register shifts right by 8 because the polynomial is reflected, so bits are
                // taken least significant first.
                _crc = Table[(_crc ^ array[i]) & 0xFF] ^ (_crc >> 8);
            }
        }

        protected override byte[] HashFinal()
        {
            CrcValue = ~_crc;
            // Big-endian order: a CrcValue of 0x12345678 gives the bytes 12 34 56 78.
            return new[] { (byte)(CrcValue >> 24), (byte)(CrcValue >> 16), (byte)(CrcValue >> 8), (byte)CrcValue };
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    // Eight rounds of shift and conditional XOR divide one byte by the polynomial.
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
