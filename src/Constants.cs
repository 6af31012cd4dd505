using UnityEngine;

/// <summary>
/// Values shared between scenes and scripts. coins starts from the balance stored under the
/// PlayerPrefs key "coins", the one that CoinsManager shows and addCoins writes.
/// </summary>
public static class Constants
{
    public static bool gameisover;
    public static bool playerhasgiventheRightAnswer;
    public static bool firsttime;
    public static bool turnedblack;
    public static bool otherturnedblack;
    public static bool girlSelected;
    public static bool girlSelectedByOtherPlayer;
    public static int coins = PlayerPrefs.GetInt("coins");
    public static int gameMode;
    public static int othergameMode;
    public static float rating;
    public static string username = string.Empty;
    public static string otherplayerusername = string.Empty;

    /// <summary>
    /// Parses "RRGGBB" or "RRGGBBAA", with or without a leading '#'; alpha is 1 when not given.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) : (byte)255;
        return new Color32(r, g, b, a);
    }
}
