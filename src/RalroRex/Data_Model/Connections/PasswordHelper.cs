/*
 * Extension that replaces a Connection's stored password with its plaintext, in place, using the
 * supplied GlobalCredentials. An empty or null password is left as it is. Key-vault connections
 * decrypt with a salt and password read as per-connection secrets, named from the connection ID.
 * Other connections decrypt with the global secret and salt, and only when the connection is
 * marked as encrypted.
 */
using Fenletia.Connections;
using System.Security.Cryptography;
using RalroRex.Encryption;
using RalroRex.Secrets;

namespace RalroRex.Data_Model.Connections;

public static class PasswordHelper
{
    public static void DecryptPassword(this Connection connection, GlobalCredentials credentials)
    {
        if (string.IsNullOrEmpty(connection.Password))
        {
            return;
        }

        if (connection.UsingAzureKeyStore)
        {
            var azureSecretManager = new AzureSecretManager(credentials.AzureKeyVaultUrl);
            // Secrets are named by the connection ID. For example, an ID g reads
            // "connection-salt-g" and "connection-decryption-password-g". Errors from these reads
            // or from Decrypt propagate to the caller.
            var connectionSalt = azureSecretManager.ReadSecret($"connection-salt-{connection.ID}");
            var decryptPass = azureSecretManager.ReadSecret($"connection-decryption-password-{connection.ID}");
            connection.Password = AesEncryption.Decrypt(connection.Password, decryptPass, connectionSalt, credentials.EncryptionType);
        }
        else
        {
            try
            {
                // If Decrypt throws CryptographicException, the assignment never happens and the
                // catch below swallows the error, so Password keeps its stored value.
                connection.Password = connection.Encrypted ? AesEncryption.Decrypt(connection.Password, credentials.GlobalSecret, credentials.GlobalSalt, credentials.EncryptionType) : connection.Password;
            }
            catch (CryptographicException)
            {
            }
        }
    }
}
