using UnityEngine;

public class LanguageTranslator : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
    /// <summary>
    /// Only 'A' is mapped; every other character gives the back-quote.
    /// </summary>
    char changeLetterToArabic(char english)
    {
        switch (english)
        {
            case 'A' :
                return 'a';
            default:
                break;
        }
        return '`';
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
