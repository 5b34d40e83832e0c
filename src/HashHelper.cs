using System;
using System.Security.Cryptography;

/// <summary>
/// MD5 of downloaded files, as lower-case hex, to compare with the hash in the soft-update list.
/// </summary>
public static class HashHelper
{
    public static string GetMd5Hash(byte[] iBytes)
    {
        return Convert.ToHexString(MD5.HashData(iBytes)).ToLowerInvariant();
    }
}
