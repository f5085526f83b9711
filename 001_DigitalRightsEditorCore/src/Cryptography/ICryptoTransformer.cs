using System.IO;

namespace DigitalRightsEditor.Core.Cryptography
{
    /// <summary>
    /// Contains the common functionality for supporting different algorithms of encryption 
    /// and decryption.
    /// </summary>
    public interface ICryptoTransformer
    {
        /// <summary>
        /// Encrypts a <paramref name="inputStream"/> based on a password resulted into an output 
        /// <paramref name="encryptedStream"/> in a defined algorithm.
        /// </summary>
        /// <param name="inputStream">The <see cref="Stream"/> that is to be encypted.</param>
        /// <param name="encryptedStream">The <see cref="Stream"/> resulted after encoding.</param>
        /// <param name="password">The <see cref="string"/> is password to scourge the secret text.</param>
        void Encrypt(Stream inputStream, Stream encryptedStream, string password);

        /// <summary>
        /// Decrypts an <paramref name="encryptedStream"/> based on a password resulted into the desrired output 
        /// <paramref name="decryptedStream"/> in a defined algorithm.
        /// </summary>
        /// <param name="encryptedStream">The <see cref="Stream"/> that is to be decrypted.</param>
        /// <param name="decryptedStream">The <see cref="Stream"/> resulted after decoding.</param>
        /// <param name="password">The <see cref="string"/> is password to decypt the secret text.</param>
        void Decrypt(Stream encryptedStream, Stream decryptedStream, string password);

        /// <summary>
        /// Encrypts a source content pointed to a file based on a password resulted into an encrypted content.
        /// </summary>
        /// <param name="inputFilePath">Input file whose content is encrypted with given password.</param>
        /// <param name="encryptedFilePath">The file contains the encypted content.</param>
        /// <param name="password">Provide a password to encrypt the content of source file.</param>
    void Encrypt(string inputFilePath, string encryptedFilePath, string password);

        /// <summary>
        /// Decrypts the encrypted content based on a password resulted into the original source content file.
        /// </summary>
        /// <param name="encryptedFilePath">Input file whose content is to be decrypted.</param>
        /// <param name="decryptedFilePath">The file contains the decrypted content.</param>
        /// <param name="password">Provide a password to decrypt the encrypted file.</param>
        void Decrypt(string encryptedFilePath, string decryptedFilePath, string password);
    }
}
