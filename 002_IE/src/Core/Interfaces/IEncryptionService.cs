namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    /// <summary>
    /// Encrypts and decrypts the secrets the add-on keeps or exchanges.
    /// </summary>
    public interface IEncryptionService
    {
        /// <summary>
        /// Protects a string for the current user.
        /// </summary>
        byte[] UserProtectString(string aString);

        /// <summary>
        /// Unprotects a string protected for the current user.
        /// </summary>
        string UserUnprotectString(byte[] anEncryptedByteArray);

        /// <summary>
        /// Decrypts a base 64 secret with a key derived from the password.
        /// </summary>
        string Decrypt(string anEncryptedSecret, string aPassword);

        /// <summary>
        /// Encrypts a secret with the key, as base 64.
        /// </summary>
        string Encrypt(string aSecret, byte[] anEncryptionKey);
    }
}
