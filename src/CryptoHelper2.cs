/*
 * Static byte helpers: password-based Rijndael encryption and decryption, a two-layer variant
 * keyed by a fresh random salt, conversion of structs to and from byte arrays, a byte-size
 * formatter and an array comparer. Every cipher path derives its key and IV from one
 * Rfc2898DeriveBytes stream with 1000 iterations. It takes 32 key bytes first and the next 32 as
 * the IV, so decryption must repeat that order with the same password and salt. The salt_value
 * that EncryptWithRandomSalt returns is the value DecryptWithRandomSalt must be given.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

public sealed class CryptoHelper2
{
  public static string DefaultText = StringLookup.ta(1735219820);
  public CryptoHelper2()
  {
  }

  // ソルトを生成し、AES暗号キーを作成するための２つの関数
  public static byte[] GenerateRandomBytes()
  {
    // Rfc2898DeriveBytes rejects salts shorter than 8 bytes, so this length must stay at 8 or
    // more.
    int key_length = 13;
    byte[] value = new byte[key_length];
    // Byte配列を暗号化された乱数のシーケンスで埋める
    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
    {
      rng.GetBytes(value);
    }
    return value;
  }

  /// <summary>
  /// Overwrites the array in place so the caller's array no longer holds the bytes; a null argument
  /// throws instead of being ignored.
  /// </summary>
  public static void ZeroOut(byte[] value)
  {
    if (value != null)
    {
      for (int i = 0; i < value.Length; ++i)
      {
        value[i] = 0;
      }
      return;
    }
    throw new ArgumentException(StringLookup.ta(1735219907));
  }

  public static byte[] EncryptWithPassword(byte[] text, byte[] password)
  {
    try
    {

      using (Rijndael aes = Rijndael.Create())
      {
        TextResources resources = new TextResources();
        string keyText = resources.el(); 
        // The salt is a resource string decrypted and UTF-8 encoded. While that resource is
        // unchanged, one password derives the same key and IV on every call, which is what lets
        // DecryptWithPassword reverse this output.
        var salt = System.Text.Encoding.UTF8.GetBytes(CryptoHelper.Decrypt(resources.dz, keyText));

        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, 1000);

        aes.KeySize = 256;
        aes.Key = key.GetBytes(aes.KeySize / 8);

        // BlockSize must be set before IV because the IV length has to match it: 256 / 8 gives 32
        // bytes.
        aes.BlockSize = 256;
        aes.IV = key.GetBytes(aes.BlockSize / 8);

        MemoryStream ms = new MemoryStream();

        using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
        {
          cs.Write(text, 0, text.Length);

          // Writes the padded last block: with the default PKCS7 padding a 13-byte input becomes
          // 32 bytes and a 32-byte input becomes 64.
          cs.FlushFinalBlock();
          cs.Close();
        }

        return ms.ToArray();
      }
    }
    catch (Exception exobj)
    {
      throw exobj;
    }
  }

  /// <summary>
  /// Mirrors EncryptWithPassword with the decryptor; a wrong password or damaged input usually
  /// fails at FlushFinalBlock when the padding check throws.
  /// </summary>
  public static byte[] DecryptWithPassword(byte[] text, byte[] password)
  {
    try
    {
      TextResources resources = new TextResources();
      string keyText = resources.el();
      var salt = System.Text.Encoding.UTF8.GetBytes(CryptoHelper.Decrypt(resources.dz, keyText));

      using (Rijndael aes = Rijndael.Create())
      {
        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, 1000);

        aes.KeySize = 256;
        aes.Key = key.GetBytes(aes.KeySize / 8);

        aes.BlockSize = 256;
        aes.IV = key.GetBytes(aes.BlockSize / 8);

        MemoryStream ms = new MemoryStream();

        using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
        {
          cs.Write(text, 0, text.Length);

          cs.FlushFinalBlock();
          cs.Close();
        }

        return ms.ToArray();
      }
    }
    catch (Exception exobj)
    {
      throw exobj;
    }
  }

  /// <summary>
  /// Encrypts only the first length bytes of text, under a key from the password and a new random
  /// salt. The salt itself goes back through salt_value, encrypted with EncryptWithPassword (32
  /// bytes for the 13-byte salt).
  /// </summary>
  public static byte[] EncryptWithRandomSalt(byte[] text, int length, byte[] password, out byte[] salt_value)
  {
    byte[] salt = GenerateRandomBytes();

    try
    {
      salt_value = EncryptWithPassword(salt, password);

      using (Rijndael aes = Rijndael.Create())
      {
        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, 1000);

        aes.KeySize = 256;
        aes.Key = key.GetBytes(aes.KeySize / 8);

        aes.BlockSize = 256;
        aes.IV = key.GetBytes(aes.BlockSize / 8);

        // Key and IV are already drawn, so the raw salt is wiped here; the catch path wipes it
        // too.
        ZeroOut(salt);

        MemoryStream ms = new MemoryStream();

        using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
        {
          cs.Write(text, 0, length);

          cs.FlushFinalBlock();
          cs.Close();
        }

        return ms.ToArray();
      }
    }
    catch (Exception exobj)
    {
      ZeroOut(salt);
      throw exobj;
    }
  }

  public static byte[] DecryptWithRandomSalt(byte[] text, byte[] password, byte[] salt_value)
  {
    try
    {
      // This first layer recovers the raw salt, so a wrong password usually fails here before the
      // data is touched.
      byte[] salt = DecryptWithPassword(salt_value, password);

      using (Rijndael aes = Rijndael.Create())
      {
        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, 1000);

        aes.KeySize = 256;
        aes.Key = key.GetBytes(aes.KeySize / 8);

        aes.BlockSize = 256;
        aes.IV = key.GetBytes(aes.BlockSize / 8);

        MemoryStream ms = new MemoryStream();

        using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
        {
          cs.Write(text, 0, text.Length);

          cs.FlushFinalBlock();
          cs.Close();
        }

        return ms.ToArray();
      }
    }
    catch (Exception exobj)
    {
      throw exobj;
    }
  }

  /// <summary>
  /// The size comes from Marshal.SizeOf, so the result follows the marshaled layout, including any
  /// padding.
  /// </summary>
  public static byte[] StructToBytes(object value)
  {
    try
    {
      int size = Marshal.SizeOf(value);
      byte[] buffer = new byte[size];
      IntPtr intPtr = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(value, intPtr, false);
      Marshal.Copy(intPtr, buffer, 0, size);
      Marshal.FreeHGlobal(intPtr);

      return buffer;
    }
    catch (Exception exobj)
    {
      throw exobj;
    }
  }

  /// <summary>
  /// Reads exactly Marshal.SizeOf(type) bytes from the start of buffer; a shorter buffer makes
  /// Marshal.Copy throw, and the finally block frees the unmanaged memory either way.
  /// </summary>
  public static object BytesToStruct(byte[] buffer, Type type)
  {
    try
    {
      int size = Marshal.SizeOf(type);
      IntPtr intPtr = Marshal.AllocHGlobal(size);
      try
      {
        Marshal.Copy(buffer, 0, intPtr, size);
        return Marshal.PtrToStructure(intPtr, type);
      }
      finally
      {
        Marshal.FreeHGlobal(intPtr);
      }
    }
    catch (Exception exobj)
    {
      throw exobj;
    }
  }

  /// <summary>
  /// Divides by 1024 up to four times and returns at the first step below 1024. For example,
  /// 3,221,225,472 gives 3,145,728, then 3072, then 3 at the third step. Values of 1024 to the
  /// fifth power or more return an empty string.
  /// </summary>
  public static string FormatByteSize(long length)
  {
    double size;
    long kilo = 0x0400;

    if (length < kilo) { return length.ToString() + StringLookup.ta(1735219932); }

    size = length / 1024.0;

    if (size < 1024.00) { return size.ToString(StringLookup.ta(1735219924)) + StringLookup.ta(1735219885); }
    size /= 1024.0;

    if (size < 1024.00) { return size.ToString(StringLookup.ta(1735219898)) + StringLookup.ta(1735219891); }
    size /= 1024.0;

    if (size < 1024.00) { return size.ToString(StringLookup.ta(1735219848)) + StringLookup.ta(1735219841); }
    size /= 1024.0;

    if (size < 1024.00) { return size.ToString(StringLookup.ta(1735219870)) + StringLookup.ta(1735219863); }
    return String.Empty;
  }

  public static bool BytesEqual(byte[] s1,byte[] s2)
  {
    // Two nulls compare as unequal.
    if (s1 == null || s2 == null)
    {
      return false;
    }

    if (s1.Length != s2.Length)
    {
      return false;
    }
    for (int i = 0; i < s1.Length; i++)
    {
      if (s1[i] != s2[i])
      {
        return false;
      }
    }
    return true;
  }
}
