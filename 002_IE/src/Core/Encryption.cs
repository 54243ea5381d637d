/*
 * Protects strings in two ways. UserProtectString and UserUnprotectString use Windows DPAPI scoped
 * to the current user. Encrypt and Decrypt use Rijndael with a 32-byte key, which is either passed
 * in or derived from a password. The public string overloads check their arguments, convert
 * between UTF-16 text and bytes, and hand the bytes to private methods that run them through a
 * CryptoStream, and Encrypt returns Base64 text that Decrypt expects back. Failures inside the
 * cipher or DPAPI come back as null or an empty string instead of exceptions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  public class EncryptionService : IEncryptionService
  {
    /// <summary>
    /// Key length in bytes, which is 256 bits. DeriveKey produces exactly this many bytes, and the
    /// overloads that take a byte key reject any other length.
    /// </summary>
    public const int ENCRYPTION_KEY_SIZE = 32;
    private static readonly byte[] ENCRYPTION_PASSWORD_SALT = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    /// <summary>
    /// Protect and Unprotect must receive the same entropy, so changing this makes data protected
    /// earlier unreadable.
    /// </summary>
    private static readonly byte[] ADDITIONAL_PROTECTION_ENTROPY = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public byte[] UserProtectString(string aString)
    {
      byte[] encryptedBytes = null;

      try
      {
        byte[] originalBytes = Encoding.Unicode.GetBytes(aString);

        encryptedBytes = ProtectedData.Protect(originalBytes, ADDITIONAL_PROTECTION_ENTROPY, DataProtectionScope.CurrentUser);
      }
      catch
      {
      }

      // Returns null if protection fails, for example when aString is null and GetBytes throws.
      return encryptedBytes;
    }

    public string UserUnprotectString(byte[] anEncryptedByteArray)
    {
      string decryptedString = string.Empty;

      try
      {
        byte[] decryptedBytes = ProtectedData.Unprotect(anEncryptedByteArray, ADDITIONAL_PROTECTION_ENTROPY, DataProtectionScope.CurrentUser);

        decryptedString = Encoding.Unicode.GetString(decryptedBytes);
      }
      catch
      {
      }

      // Returns an empty string, not null, on failure, so a failed unprotect looks the same as an
      // empty original.
      return decryptedString;
    }

    public string Decrypt(string anEncryptedSecret, string aPassword)
    {
      if (string.IsNullOrEmpty(aPassword))
      {
        throw new System.ArgumentException();
      }

      // DeriveKey gives the same key for the same password, so text encrypted with a password
      // decrypts with that password.
      return Decrypt(anEncryptedSecret, DeriveKey(aPassword));
    }

    public string Decrypt(string anEncryptedSecret, byte[] aDecryptionKey)
    {
      string returnValue = null;

      if (aDecryptionKey == null)
      {
        throw new ArgumentNullException("aDecryptionKey");
      }

      if (aDecryptionKey.Length != ENCRYPTION_KEY_SIZE)
      {
        throw new ArgumentOutOfRangeException("aDecryptionKey");
      }

      byte[] encryptedSecret = null;
      byte[] unencyrptedSecret = null;

      try
      {
        encryptedSecret = Convert.FromBase64String(anEncryptedSecret);

        unencyrptedSecret = Decrypt(encryptedSecret, aDecryptionKey);
      }
      catch
      {
        // The byte-level Decrypt catches its own errors, so this mainly catches invalid Base64
        // input, which is returned as null.
        return null;
      }

      if (unencyrptedSecret != null)
      {
        // A wrong key or corrupt data makes the byte-level Decrypt return null, and the result
        // then stays null.
        returnValue = Encoding.Unicode.GetString(unencyrptedSecret);
      }

      return returnValue;
    }

    public string Encrypt(string aSecret, string aPassword)
    {
      if (string.IsNullOrEmpty(aPassword))
      {
        throw new System.ArgumentException();
      }

      return Encrypt(aSecret, DeriveKey(aPassword));
    }

    public string Encrypt(string aSecret, byte[] anEncryptionKey)
    {
      string returnValue = null;

      if (anEncryptionKey == null)
      {
        throw new ArgumentNullException("anEncryptionKey");
      }

      if (anEncryptionKey.Length != ENCRYPTION_KEY_SIZE)
      {
        throw new ArgumentOutOfRangeException("anEncryptionKey");
      }

      // These are UTF-16 bytes to match the Encoding.Unicode decoding in Decrypt. A null aSecret
      // throws here, since that is outside the try.
      var unencryptedSecret = Encoding.Unicode.GetBytes(aSecret);

      byte[] encryptedSecretBytes = Encrypt(unencryptedSecret, anEncryptionKey);

      if (encryptedSecretBytes != null)
      {
        returnValue = Convert.ToBase64String(encryptedSecretBytes);
      }

      return returnValue;
    }

    private byte[] Decrypt(byte[] anEncryptedSecret, byte[] aDecryptionKey)
    {
      byte[] decryptedData = null;

      try
      {
        using (var cipher = CreateCipher(aDecryptionKey))
        {
          using (var memoryStream = new MemoryStream())
          {
            using (var cryptoStream = new CryptoStream(memoryStream, cipher.CreateDecryptor(), CryptoStreamMode.Write))
            {
              cryptoStream.Write(anEncryptedSecret, 0, anEncryptedSecret.Length);
            }
            // Disposing the CryptoStream flushes the last padded block into memoryStream, so
            // ToArray must run after the inner using has closed.
            decryptedData = memoryStream.ToArray();
          }
        }
      }
      catch
      {
      }

      return decryptedData;
    }

    private byte[] Encrypt(byte[] aSecret, byte[] anEncryptionKey)
    {
      byte[] enryptedData = null;

      try
      {
        using (var cipher = CreateCipher(anEncryptionKey))
        {
          using (var memoryStream = new MemoryStream())
          {
            using (var cryptoStream = new CryptoStream(memoryStream, cipher.CreateEncryptor(), CryptoStreamMode.Write))
            {
              cryptoStream.Write(aSecret, 0, aSecret.Length);
            }
            enryptedData = memoryStream.ToArray();
          }
        }
      }
      catch
      {
      }

      return enryptedData;
    }

    private static byte[] DeriveKey(string aPassword)
    {
      byte[] derivedKey = null;

      var key = new PasswordDeriveBytes(aPassword, ENCRYPTION_PASSWORD_SALT);

      // Takes the first 32 derived bytes. A new PasswordDeriveBytes on each call keeps the output
      // the same for a given password.
      derivedKey = key.GetBytes(ENCRYPTION_KEY_SIZE);

      return derivedKey;
    }

    private static RijndaelManaged CreateCipher(byte[] aKey)
    {
      // No IV is set, because ECB mode does not use one, so the encryptor and decryptor need only
      // the same key.
      var cipher = new RijndaelManaged
       {
         Key = aKey,
         Mode = CipherMode.ECB,
       };

      return cipher;
    }
  }
}
