using UnityEngine;

/// <summary>
/// The letters that the board's tiles show, and their sprites at the same indices. GameManager
/// hands out indices 0 to 29, so both hold 30 entries: the 28 letters and two more alef forms.
/// </summary>
public class AllHarfManagerInitializer : MonoBehaviour
{
    public static AllHarfManagerInitializer Instance;
    public string[] Haroofnames =
    {
        "ا", "ب", "ت", "ث", "ج", "ح", "خ", "د", "ذ", "ر", "ز", "س", "ش", "ص", "ض",
        "ط", "ظ", "ع", "غ", "ف", "ق", "ك", "ل", "م", "ن", "ه", "و", "ي", "أ", "إ"
    };
    // Blank placeholders until the letter art is wired: a null sprite draws nothing.
    public Sprite[] HaroofSprite = new Sprite[30];

    void Awake()
    {
        Instance = this;
    }
}
