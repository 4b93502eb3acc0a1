// Stand-in for the EncryptedPlayerPrefs library: each int is kept in PlayerPrefs under a name made with the key
// parts, beside a check made with them; a missing value or one whose check fails reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static string Hash(string text) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))); }

    public static void SetInt(string name, int value)
    {
        PlayerPrefs.SetInt(Hash(keys[0] + name), value);
        PlayerPrefs.SetString(Hash(keys[1] + name), Hash(keys[2] + name + value));
    }

    public static int GetInt(string name, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(Hash(keys[0] + name), defaultValue);
        return PlayerPrefs.GetString(Hash(keys[1] + name), null) == Hash(keys[2] + name + value) ? value : defaultValue;
    }
}
