/*
 * Hashes a string with MD5 after encoding it in the platform default encoding, so non-ASCII text
 * can hash differently across machines. It returns the 16 bytes as 47 characters of uppercase hex
 * pairs joined by hyphens.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public sealed class HashHelper
{
  /// <summary>
  /// MD5ハッシュ関数
  /// </summary>
  public sealed class Md5Holder
  {
    private Md5Holder()
    {
    }

    //唯一のインスタンスを作成する
    private static System.Security.Cryptography.MD5 md5
        = System.Security.Cryptography.MD5.Create();
  }
  public HashHelper()
  {
  }
  //引数で指定された文字列をMD5でハッシュ化する
  public static string ComputeMd5Hex(string text)
  {
    byte[] data;
    byte[] hash;
    MD5 md5 = new MD5CryptoServiceProvider();

    //文字列をbyte型配列に変換する
    data = System.Text.Encoding.Default.GetBytes(text);

    //Hashの計算をして、byte型配列で取得する
    hash = md5.ComputeHash(data);

    //byte型配列を使いやすく16進数の文字列に変換する
    return System.BitConverter.ToString(hash);
  }
}
