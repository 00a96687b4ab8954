namespace RalroRex.Encryption
{
    /// <summary>
    /// The numeric values may be stored, so existing numbers should not be changed.
    /// </summary>
    public enum EncryptionType : int
    {
        None = 0,
        RijndaelManaged = 1,
        Aes = 2
    }
}
