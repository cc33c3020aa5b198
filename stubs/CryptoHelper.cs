// Stand-in for the decryption of the program's hidden texts: it hands the text back as it is.
public static class CryptoHelper
{
    public static string Decrypt(string text, string key)
    {
        return text;
    }
}
