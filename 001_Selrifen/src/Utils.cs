/*
 * GetMd5 returns the MD5 of a string's UTF-8 bytes as 32 uppercase hex characters, using one
 * shared MD5 instance.
 */
using System.Security.Cryptography;
using System;
using System.Text;

public class Utils
{
    public static MD5 md5 = MD5.Create();

    public static string GetMd5(string source)
    {
        byte[] b = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
        return BitConverter.ToString(b).Replace("-", string.Empty).ToUpper();
    }
}
