using System;
using NUnit.Framework;
using RalroRex.Encryption;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// Stored connection passwords: the program's PlanningAnalyticsConnectionRepository encrypts with
    /// EncryptionType.Aes256 and the key EncryptionPassword + the fixed suffix, with EncryptionSalt;
    /// ConnectionsController and the logfile job decrypt with v2, the documentation job with Base64.
    /// </summary>
    [TestFixture]
    public class EncryptionTests
    {
        private const string Salt = "h5Zr0S1mKq8nB2xY";
        private const string Key = "Kf93-generated-password" + "-fixed-suffix";

        [Test]
        public void PasswordStoredWithAes256_DecryptsWithV2AndBase64_NotWithAnotherSalt()
        {
            string stored = AesEncryption.Encrypt("tm1 p@ss wörd", Key, Salt, EncryptionType.Aes256);

            Assert.That(stored, Is.Not.Empty.And.Not.EqualTo("tm1 p@ss wörd"));
            Assert.That(Convert.FromBase64String(stored).Length % 16, Is.EqualTo(0), "AES blocks, Base64 text");
            Assert.That(AesEncryption.Decrypt(stored, Key, Salt, EncryptionType.v2), Is.EqualTo("tm1 p@ss wörd"));
            Assert.That(AesEncryption.Decrypt(stored, Key, Salt, EncryptionType.Base64), Is.EqualTo("tm1 p@ss wörd"));
            string withOtherSalt;
            try { withOtherSalt = AesEncryption.Decrypt(stored, Key, "another-salt-123", EncryptionType.v2); }
            catch (System.Security.Cryptography.CryptographicException) { withOtherSalt = null; }
            Assert.That(withOtherSalt, Is.Not.EqualTo("tm1 p@ss wörd"));
        }
    }
}
