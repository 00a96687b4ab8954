namespace RalroRex.Encryption
{
    /// <summary>
    /// The numeric values may be stored, so existing numbers should not be changed.
    /// Aes256, v2 and Base64 are the names the program uses for Aes (AES-256-CBC, output in
    /// Base64): a password encrypted with one decrypts with the others.
    /// </summary>
    public enum EncryptionType : int
    {
        None = 0,
        RijndaelManaged = 1,
        Aes = 2,
        Aes256 = Aes,
        v2 = Aes,
        Base64 = Aes
    }
}
