using System;
using System.IO;

namespace DigitalRightsEditor.Core.Cryptography
{
    /// <summary>
    /// Computes CRC-32 values for streams and files.
    /// </summary>
    public class Crc32Calculator
    {
        /// <summary>
        /// Computes the CR-32 for a <paramref name="inputStream"/>.
        /// </summary>
        /// <param name="inputStream">The input contents for which CRC value is calculated.</param>
        /// <returns>An <see cref="uint"/> value represents the CRC-32 value for the <paramref name="inputStream"/> content.</returns>
        public uint ComputeCrc32(Stream inputStream)
        {
            // A null stream is rejected before the algorithm object is created.
            if (inputStream == null)
            {
                throw new ArgumentNullException(nameof(inputStream));
            }

            // A new Crc32 is created per call, so no state carries over between computations and
            // the calculator can be reused.
            using (var alg = new Crc32())
            {
                // Hashing reads from the stream's current position to its end, so a caller that
                // has already read part of the stream gets the checksum of the remainder only.
                alg.ComputeHash(inputStream);

                return alg.CrcValue;
            }
        }

        /// <summary>
        /// Computes CR-32 value for file contents.
        /// </summary>
        /// <param name="filePath">The input file path.</param>
        /// <returns>An <see cref="uint"/> value represents the CRC-32 value for the <paramref name="filePath"/> content.</returns>
        public uint ComputeCrc32(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // The file is opened read-only and closed once the checksum is returned; an empty file
            // still yields a value.
            using (Stream inputStream = File.OpenRead(filePath))
            {
                return ComputeCrc32(inputStream);
            }
        }
    }
}
