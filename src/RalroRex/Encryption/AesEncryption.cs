/*
 * Encrypts and decrypts strings with a 256-bit key and 128-bit block in CBC mode with PKCS7
 * padding; ciphertext is exchanged as Base64. The public methods UTF-8 encode the text and SHA-256
 * hash the password, then hand off to private byte-level methods. Those methods derive both key
 * and IV from the hash and the salt using PBKDF2 with 1000 iterations. Because the IV comes from
 * the password and salt, equal text, password and salt always give equal ciphertext. Decrypt needs
 * exactly the password, salt and EncryptionType that Encrypt used.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RalroRex.Encryption
{
    public class AesEncryption
    {
        /// <summary>
        /// PBKDF2 iteration count. Changing it changes every derived key and IV, so data encrypted
        /// under the old count can no longer be decrypted.
        /// </summary>
        private static readonly int _iterations = 1000;

        public static string Encrypt(string text, string password, string salt, EncryptionType type)
        {
            // Null text passes through as null, while a null password returns an empty string
            // instead of ciphertext.
            if (text == null)
                return null;
            if (password == null)
                return string.Empty;

            var bytesToBeEncrypted = Encoding.UTF8.GetBytes(text);
            var passwordBytes = Encoding.UTF8.GetBytes(password);

            // Hash the password with SHA256
            passwordBytes = new SHA256Cng().ComputeHash(passwordBytes);

            var bytesEncrypted = Encrypt(bytesToBeEncrypted, passwordBytes, salt, type);

            // Example: 5 bytes of UTF-8 text pad to one 16-byte block, which Base64 writes as 24
            // characters.
            return Convert.ToBase64String(bytesEncrypted);
        }

        public static string Decrypt(string text, string password, string salt, EncryptionType type)
        {
            if (text == null) return null;
            if (password == null) return string.Empty;
            // Throws FormatException when text is not valid Base64.
            var bytesToBeDecrypted = Convert.FromBase64String(text);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            passwordBytes = new SHA256Cng().ComputeHash(passwordBytes);

            // A wrong password, salt or type normally fails padding removal when the CryptoStream
            // is closed, raising CryptographicException rather than returning garbage.
            var bytesDecrypted = Decrypt(bytesToBeDecrypted, passwordBytes, salt, type);

            return Encoding.UTF8.GetString(bytesDecrypted);
        }

        /// <summary>
        /// The Aes and RijndaelManaged branches set identical parameters, so with a 128-bit block
        /// both produce the same AES output and either can decrypt the other's data. Any other
        /// EncryptionType throws.
        /// </summary>
        private static byte[] Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes, string salt, EncryptionType type)
        {
            if (type == EncryptionType.Aes)
            {
                byte[] encryptedBytes = null;
                // Salt must not be null, because GetBytes throws on null. The salt setter of
                // Rfc2898DeriveBytes also rejects salts shorter than 8 bytes.
                var saltBytes = Encoding.UTF8.GetBytes(salt);

                using (var ms = new MemoryStream())
                {
                    using (var aes = new AesCryptoServiceProvider())
                    {
                        var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, _iterations);

                        aes.KeySize = 256;
                        aes.BlockSize = 128;
                        // KeySize must be set before this call, since KeySize / 8 decides how many
                        // bytes are taken. The key is the first 32 derived bytes and the IV the
                        // next 16, so swapping these two calls would change both values.
                        aes.Key = key.GetBytes(aes.KeySize / 8);
                        aes.IV = key.GetBytes(aes.BlockSize / 8);
                        aes.Padding = PaddingMode.PKCS7;

                        aes.Mode = CipherMode.CBC;

                        // Disposing the CryptoStream flushes the final padded block, so the
                        // MemoryStream is read only after this using block ends.
                        using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        }
                        encryptedBytes = ms.ToArray();
                    }
                }

                return encryptedBytes;
            }
            else if (type == EncryptionType.RijndaelManaged)
            {
                byte[] encryptedBytes = null;
                var saltBytes = Encoding.UTF8.GetBytes(salt);

                using (var ms = new MemoryStream())
                {
                    using (var aes = new RijndaelManaged())
                    {
                        var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, _iterations);

                        aes.KeySize = 256;
                        aes.BlockSize = 128;
                        aes.Key = key.GetBytes(aes.KeySize / 8);
                        aes.IV = key.GetBytes(aes.BlockSize / 8);
                        aes.Padding = PaddingMode.PKCS7;
                        aes.Mode = CipherMode.CBC;

                        using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        }
                        encryptedBytes = ms.ToArray();
                    }
                }

                return encryptedBytes;

            }
            else
                throw new Exception("Please enable encryption");
        }

        /// <summary>
        /// Mirrors Encrypt, deriving the key and IV in the same order so that they match.
        /// </summary>
        private static byte[] Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes, string salt, EncryptionType type)
        {
            if (type == EncryptionType.Aes)
            {
                byte[] decryptedBytes = null;
                var saltBytes = Encoding.UTF8.GetBytes(salt);

                using (var ms = new MemoryStream())
                {
                    using (var aes = new AesCryptoServiceProvider())
                    {
                        var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, _iterations);

                        aes.KeySize = 256;
                        aes.BlockSize = 128;
                        aes.Key = key.GetBytes(aes.KeySize / 8);
                        aes.IV = key.GetBytes(aes.BlockSize / 8);
                        aes.Mode = CipherMode.CBC;
                        aes.Padding = PaddingMode.PKCS7;

                        // Decrypting through a write-mode stream works the same way as in Encrypt:
                        // padding is checked and stripped when the stream is disposed, before ms
                        // is read.
                        using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        }
                        decryptedBytes = ms.ToArray();
                    }
                }

                return decryptedBytes;
            }
            else if (type == EncryptionType.RijndaelManaged)
            {
                byte[] decryptedBytes = null;
                var saltBytes = Encoding.UTF8.GetBytes(salt);

                using (var ms = new MemoryStream())
                {
                    using (var aes = new RijndaelManaged())
                    {
                        var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, _iterations);

                        aes.KeySize = 256;
                        aes.BlockSize = 128;
                        aes.Key = key.GetBytes(aes.KeySize / 8);
                        aes.IV = key.GetBytes(aes.BlockSize / 8);
                        aes.Mode = CipherMode.CBC;
                        aes.Padding = PaddingMode.PKCS7;

                        using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        }
                        decryptedBytes = ms.ToArray();
                    }
                }

                return decryptedBytes;
            }
            else
                throw new Exception("Please enable encryption");
        }
    }
}
