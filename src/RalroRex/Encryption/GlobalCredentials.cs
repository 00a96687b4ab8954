/*
 * Settings that PasswordHelper uses to decrypt connection passwords.
 */
namespace RalroRex.Encryption;

public class GlobalCredentials
{
    public string GlobalSalt { get; set; }
    public string GlobalSecret { get; set; }
    public string AzureKeyVaultUrl { get; set; }
    /// <summary>
    /// Passed to AesEncryption.Decrypt on both the key-vault and the global-secret paths.
    /// </summary>
    public EncryptionType EncryptionType { get; set; }
}
