using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DigitalRightsEditor.Core.Properties;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core.Cryptography
{
    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// This encryption algorithm is AES in CBC mode with 128-bit blocks, using a password
    /// and an 8 byte salt to derive the key and IV.
    /// <para>
    /// To have compatible encryption with OpenSSL command line encryption algorithm, this is what
    /// needs to be done (example using bash):
    /// </para>
    /// <para><c>$ openssl enc -aes-256-cbc -in myPdf.pdf -out myPdf.pdf.enc -p -pass pass:123</c></para>
    /// <para>(Look for the result "salt=5FFD73654A161A1F" in the return.)</para>
    /// <para>
    /// Testing it:  <c>$ openssl enc -aes-256-cbc -d -in myPdf.pdf.enc -p -out myPdfDec.pdf -pass pass:123</c>
    /// </para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////
    public class AesCryptoTransformer : CryptoTransformerBase, ICryptoTransformer
    {
        #region Private Members

        /// <summary>
        /// The salt is 8 bytes and is stored right after the 8-byte "Salted__" marker, so the
        /// ciphertext always starts at offset 16.
        /// </summary>
        private const int SaltSize = 8;
        /// <summary>
        /// The block size is fixed at 128 bits whatever the key size, so the cipher stays AES and
        /// the IV is always 16 bytes.
        /// </summary>
        private const int BlockSize = 128;
        private readonly int keySizeBits;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AesCryptoTransformer" /> class.
        /// </summary>
        /// <param name="keySizeBits">Size of the key.</param>
        /// <exception cref="System.ArgumentException">keySizeBits</exception>
        public AesCryptoTransformer(int keySizeBits)
        {
            // Only the three AES key sizes are accepted; any other value throws before the
            // instance exists.
            switch (keySizeBits)
            {
                case 128:
                case 192:
                case 256:
                    this.keySizeBits = keySizeBits;
                    break;
                default:
                    throw new ArgumentException(Resources.ArgumentInvalid_KeySizeBits, "keySizeBits");
            }

        }

        #endregion

        #region ICryptoTransformer Members

        /// <summary>
        /// Encrypts the input stream into the encrypted stream using the provided password.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="encryptedStream">The encrypted stream.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentNullException">
        /// inputStream
        /// or
        /// encryptedStream
        /// or
        /// password
        /// </exception>
        /// <exception cref="System.ArgumentException">password</exception>
        public override void Encrypt(Stream inputStream, Stream encryptedStream, string password)
        {
            if (inputStream == null) throw new ArgumentNullException("inputStream");
            if (encryptedStream == null) throw new ArgumentNullException("encryptedStream");
            if (password == null) throw new ArgumentNullException("password");
            if (password == String.Empty) throw new ArgumentException(Resources.ArgumentEmpty_Password, "password");

            byte[] key;
            byte[] iv;
            // A fresh salt is drawn for every call, so the same password and input give a
            // different key, IV and output each time.
            var salt = new byte[SaltSize];

            // Make random
            using (var provider = new RNGCryptoServiceProvider())
            {
                provider.GetNonZeroBytes(salt);
            }

            // The key and IV come only from the password and salt, so decryption needs nothing but
            // the salt stored in the header.
            GetKeyAndIV(password, salt, out key, out iv);

            // Header layout is 8 ASCII bytes "Salted__", then the 8 salt bytes, then the
            // ciphertext. EncryptingDrmFileManager uses this marker to tell encrypted DRM files
            // from plain XML.
            encryptedStream.Write(Encoding.ASCII.GetBytes("Salted__"), 0, 8);
            encryptedStream.Write(salt, 0, salt.Length);

            using (var aesProvider = new RijndaelManaged())
            {
                aesProvider.Mode = CipherMode.CBC;
                aesProvider.KeySize = keySizeBits;
                aesProvider.BlockSize = BlockSize;
                aesProvider.Key = key;
                aesProvider.IV = iv;

                using (var encryptor = aesProvider.CreateEncryptor(aesProvider.Key, aesProvider.IV))
                {
                    // Disposing the CryptoStream writes the final padded block and also closes
                    // encryptedStream, so the caller cannot write to it afterwards.
                    using (var cs = new CryptoStream(encryptedStream, encryptor, CryptoStreamMode.Write))
                    {
                        Utilities.CopyStream(inputStream, cs);
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the encrypted stream into the decrypted stream using the provided password.
        /// </summary>
        /// <param name="encryptedStream">The encrypted stream to be decrypted.</param>
        /// <param name="decryptedStream">The decrypted stream.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentNullException">
        /// decryptedStream
        /// or
        /// encryptedStream
        /// or
        /// password
        /// </exception>
        /// <exception cref="System.ArgumentException">password</exception>
        public override void Decrypt(Stream encryptedStream, Stream decryptedStream, string password)
        {
            if (decryptedStream == null) throw new ArgumentNullException("decryptedStream");
            if (encryptedStream == null) throw new ArgumentNullException("encryptedStream");
            if (password == null) throw new ArgumentNullException("password");
            if (password == String.Empty) throw new ArgumentException(Resources.ArgumentEmpty_Password, "password");

            byte[] key;
            byte[] iv;
            var salt = new byte[SaltSize];

            // Skip the 8 bytes indication of whether the file is encrypted 
            // and move the stream pointer forward to start reading the salt
            encryptedStream.Seek(8, SeekOrigin.Begin); 
            // The salt occupies offsets 8 to 15; the CryptoStream below then reads the ciphertext
            // from offset 16 onward.
            encryptedStream.Read(salt, 0, SaltSize);

            GetKeyAndIV(password, salt, out key, out iv);

            using (var aesProvider = new RijndaelManaged())
            {
                aesProvider.Mode = CipherMode.CBC;
                aesProvider.KeySize = keySizeBits;
                aesProvider.BlockSize = BlockSize;
                aesProvider.Key = key;
                aesProvider.IV = iv;

                using (var decryptor = aesProvider.CreateDecryptor(aesProvider.Key, aesProvider.IV))
                {
                    // Reading through the CryptoStream removes the padding from the final block; a
                    // wrong password usually shows up there as a CryptographicException.
                    using (var cs = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read)) 
                    {
                        Utilities.CopyStream(cs, decryptedStream);
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Derives the key and IV in OpenSSL's salted style: each round takes the MD5 of the
        /// previous digest, the UTF-8 password and the salt, and the digests are concatenated. A
        /// 256-bit key needs 32 + 16 = 48 bytes, which is three 16-byte rounds. A 128-bit key needs
        /// 32 bytes, which is two rounds. A 192-bit key needs 40 bytes, so it takes three rounds
        /// and leaves 8 bytes unused.
        /// </summary>
        private void GetKeyAndIV(string password, byte[] salt, out byte[] key, out byte[] iv)
        {
            // Number of bytes to return for the key.
            int bytesNeeded = keySizeBits / 8;  

            // List to store concatenated hashes.
            var hashes = new List<byte>(bytesNeeded + 16); 

            byte[] utf8Password = Encoding.UTF8.GetBytes(password);
            // Starting empty makes the first round hash only the password and the salt.
            byte[] currentHash = new byte[0];

            using (MD5 md5 = MD5.Create())
            {
                // Repeat hashing until desired number of output bytes are created.
                bool enoughBytesForKey = false; 
                while (!enoughBytesForKey)
                {
                    // Buffer containing last hash, password, and salt.
                    var preHashBuffer = new byte[currentHash.Length + utf8Password.Length + salt.Length];

                    // Add hash to pre-hash buffer first.
                    Buffer.BlockCopy(currentHash, 0, preHashBuffer, 0, currentHash.Length);

                    // Add password and salt bytes to pre-hash buffer after the hash.
                    Buffer.BlockCopy(utf8Password, 0, preHashBuffer, currentHash.Length, utf8Password.Length);
                    Buffer.BlockCopy(salt, 0, preHashBuffer, currentHash.Length + utf8Password.Length, salt.Length);

                    currentHash = md5.ComputeHash(preHashBuffer);

                    // Add current hash bytes to the hashes list.
                    hashes.AddRange(currentHash);

                    // Stop when there are enough bytes to return.
                    if (hashes.Count >= bytesNeeded + 16)
                    {
                        enoughBytesForKey = true;
                    }
                }

                key = new byte[bytesNeeded];
                iv = new byte[16];

                // The key takes the first bytesNeeded bytes and the IV the next 16. For a 256-bit
                // key that is bytes 0-31 for the key and 32-47 for the IV.
                hashes.CopyTo(0, key, 0, bytesNeeded);
                hashes.CopyTo(bytesNeeded, iv, 0, 16);
            }
        }

        #endregion
    }
}
