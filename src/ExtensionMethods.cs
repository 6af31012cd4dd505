using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethods
{
    /// <summary>
    /// Shuffles the list in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }

    public static string reverse(this string s)
    {
        char[] chars = s.ToCharArray();
        System.Array.Reverse(chars);
        return new string(chars);
    }

    /// <summary>
    /// The colour of "#rrggbb" or "RRGGBBAA"; the colour it is called on is not used.
    /// </summary>
    public static Color hexToColor(this Color color, string hex)
    {
        return Constants.HexToColor(hex);
    }
}
