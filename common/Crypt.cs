using System;
using System.Text;

/// <summary>
/// Encodes the FTP password for the schedule file: its bytes mixed with a key, written in Base64,
/// so the result never holds "|" or a line break.
/// </summary>
public class Crypt
{
    private static readonly byte[] key = Encoding.UTF8.GetBytes(Info.getProgGroup() + " " + Info.getProgName());

    private static byte[] mix(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            data[i] ^= key[i % key.Length];
        }
        return data;
    }

    public static String encrypt(String text)
    {
        return System.Convert.ToBase64String(mix(Encoding.UTF8.GetBytes(text)));
    }

    public static String decrypt(String text)
    {
        return Encoding.UTF8.GetString(mix(System.Convert.FromBase64String(text)));
    }
}
