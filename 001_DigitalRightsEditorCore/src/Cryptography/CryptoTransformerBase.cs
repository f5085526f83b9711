using System;
using System.IO;

using DigitalRightsEditor.Core.Properties;

namespace DigitalRightsEditor.Core.Cryptography
{
    /// <summary>
    /// Represents the common functionality for supporting different algorithms of encryption and decryption.
    /// </summary>
    /// <remarks><see cref="CryptoTransformerBase"/> is an abstract class that can be inherited to support
    /// encryption and decryption with different types of algorithms.
    /// </remarks>
    /// <seealso cref="ICryptoTransformer"/>
    public abstract class CryptoTransformerBase : ICryptoTransformer
    {
        /// <summary>
        /// Encrypts a <paramref name="inputStream"/> based on a password resulted into an output 
        /// <paramref name="encryptedStream"/> in a defined algorithm.
        /// </summary>
        /// <param name="inputStream">The <see cref="Stream"/> that is to be encypted.</param>
        /// <param name="encryptedStream">The <see cref="Stream"/> resulted after encoding.</param>
        /// <param name="password">The <see cref="string"/> is password to scourge the secret text.</param>
        public abstract void Encrypt(Stream inputStream, Stream encryptedStream, string password);

        /// <summary>
        /// Decrypts an <paramref name="encryptedStream"/> based on a password resulted into the desrired output 
        /// <paramref name="decryptedStream"/> in a defined algorithm.
        /// </summary>
        /// <param name="encryptedStream">The <see cref="Stream"/> that is to be decrypted.</param>
        /// <param name="decryptedStream">The <see cref="Stream"/> resulted after decoding.</param>
        /// <param name="password">The <see cref="string"/> is password to decypt the secret text.</param>
        public abstract void Decrypt(Stream encryptedStream, Stream decryptedStream, string password);

        /// <summary>
        /// Encrypts a source content pointed to a file based on a password resulted into an encrypted content.
        /// </summary>
        /// <param name="inputFilePath">Input file whose content is encrypted with given password.</param>
        /// <param name="encryptedFilePath">The file contains the encypted content.</param>
        /// <param name="password">Provide a password to encrypt the content of source file.</param>
        public void Encrypt(string inputFilePath, string encryptedFilePath, string password)
        {
            // All four arguments are checked before any file is opened, so a bad argument never
            // leaves a half-created output file behind.
            if (inputFilePath == null)
            {
                throw new ArgumentNullException(nameof(inputFilePath));
            }

            if (encryptedFilePath == null)
            {
                throw new ArgumentNullException(nameof(encryptedFilePath));
            }

            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            // An empty password is rejected here with its own message, separate from the null
            // case; the stream overloads are abstract and do no such check in this class.
            if (password == string.Empty)
            {
                throw new ArgumentException(Resources.ArgumentEmpty_Password, nameof(password));
            }

            // FileMode.CreateNew throws if the output file already exists, so an existing file is
            // never overwritten. The input is opened first, so a missing input fails before the
            // output file is created.
            using (Stream fileStream = File.OpenRead(inputFilePath),
                encryptedFileStream = new FileStream(encryptedFilePath, FileMode.CreateNew, FileAccess.Write))
            {
                // Both streams are disposed by the using block even when the stream overload
                // throws, which can leave a partly written output file on disk.
                Encrypt(fileStream, encryptedFileStream, password);
            }
        }

        /// <summary>
        /// Decrypts the encrypted content based on a password resulted into the original source content file.
        /// </summary>
        /// <param name="encryptedFilePath">Encrypted file whose content is to be decrypted.</param>
        /// <param name="decryptedFilePath">The file contains the decrypted content.</param>
        /// <param name="password">Provide a password to decrypt the encrypted file.</param>
        public void Decrypt(string encryptedFilePath, string decryptedFilePath, string password)
        {
            // The checks run in the same order as in Encrypt, so a caller passing several null
            // arguments gets the same first error from both methods.
            if (encryptedFilePath == null)
            {
                throw new ArgumentNullException(nameof(encryptedFilePath));
            }

            if (decryptedFilePath == null)
            {
                throw new ArgumentNullException(nameof(decryptedFilePath));
            }

            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            if (password == string.Empty)
            {
                throw new ArgumentException(Resources.ArgumentEmpty_Password, nameof(password));
            }

            // CreateNew means decrypting twice to the same path fails on the second call until the
            // first output is removed.
            using (Stream encryptedFileStream = File.OpenRead(encryptedFilePath),
                decryptedFileStream = new FileStream(decryptedFilePath, FileMode.CreateNew, FileAccess.Write))
            {
                // Decryption goes through the abstract stream overload, so a wrong password is
                // handled however the derived algorithm handles it.
                Decrypt(encryptedFileStream, decryptedFileStream, password);
            }
        }
    }
}
