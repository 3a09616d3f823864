/*
 * Stores booleans in PlayerPrefs as the floats 1 and 0. GetBool is true only for exactly 1, and
 * its two-argument form returns the default when the key is absent.
 */
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetFloat(name, booleanValue ? 1f : 0f);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetFloat(name) == 1f ? true : false;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        return defaultValue;
    }
}
