/*
 * Moves stored connection passwords to keys held in Azure Key Vault. Each connection not yet
 * marked UsingAzureKeyStore and with a non-empty password is brought to plain text, passed through
 * ROT13, then re-encrypted with a new random key and salt. The new ciphertext is saved back
 * through the repository.
 */
using System.Linq;
using Fenletia.Connections;
using RalroRex.Data_Model.Repository.Connections;
using RalroRex.Encryption;

namespace RalroRex.Secrets
{
    public class LegacySecretManager
    {
        private readonly AzureSecretManager _azureSecretManager;

        public LegacySecretManager(AzureSecretManager azureSecretManager)
        {
            _azureSecretManager = azureSecretManager;
        }

        public void Migrate(string currentMasterPassword, string currentMasterSalt, EncryptionType encryptionType)
        {
            var repository = new ConnectionsRepository();

            var allConnections = repository.GetAll()
                .Where(x => !x.UsingAzureKeyStore && !string.IsNullOrEmpty(x.Password));

            foreach (var connection in allConnections)
            {
                // This also writes the plain password back into connection.Password, replacing the
                // stored form until connection.Password = newPassword below overwrites it.
                var oldPassword = connection.Password = connection.Encrypted ? AesEncryption.Decrypt(connection.Password, currentMasterPassword, currentMasterSalt, encryptionType) : connection.Password;
                var newSalt = _azureSecretManager.GenerateRandomString(32);
                var newKey = _azureSecretManager.GenerateRandomString(256);
                var newPassword = AesEncryption.Encrypt(ROT13.Transform(oldPassword), newKey, newSalt, encryptionType);

                // The key and salt are written to the vault before the repository update. If a
                // vault call throws, that connection keeps its stored password and flag and is
                // picked up again by a later run.
                _azureSecretManager.CreateSecret($"connection-salt-{connection.ID}", newSalt);
                _azureSecretManager.CreateSecret($"connection-decryption-password-{connection.ID}", newKey);

                connection.Password = newPassword;
                connection.UsingAzureKeyStore = true;

                repository.UpdatePassword(connection);
            }
        }
    }
}
