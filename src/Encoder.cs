/*
 * Turns a string into an uppercase hexadecimal digest, with MD5 or SHA-512. Both methods encode
 * the input as ASCII bytes, hash those bytes and join the result byte by byte.
 */
using System.Security.Cryptography;
using System.Text;

public class Encoder
{
    public static string CalculateMD5Hash(string input)
    {
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // X2 writes each byte as two uppercase hex digits, so 10 becomes "0A". An MD5 result
            // is therefore 32 characters long and a SHA-512 result is 128.
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }

    public static string CalculateSHA512Hash(string input)
    {
        SHA512 sHA512 = System.Security.Cryptography.SHA512.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = sHA512.ComputeHash(inputBytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }
}
