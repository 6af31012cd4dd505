using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {

	// If left, nothing will apply the changes - will just use the text of the object

	public string text;

	bool statementComplete = false;

	public bool convertToEnglish = false;
	public bool convertToArabic = false;
	
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	public bool correctOnStart =true;


	void Start () {
		// If correcting on start, this will convert the 'text' or the GetComponent<Text> text into the arabic display-able form 
		if( correctOnStart){
			if( GetComponent<Text>() != null)
			{
				// Only an empty field copies the component's text. Later calls keep shaping this
				// cached value, not what is currently displayed.
				if(text == string.Empty)
				{
					text = string.Empty + GetComponent<Text>().text;
				}
				GetComponent<Text>().text = ArabicFixer.Fix( text, tashkeel, hinduNumbers);
			}
			//If we are correcting an input field, we must make the contenttype to standard so that we are able to write in arabic
			else if( GetComponent<InputField>() != null)
			{
				InputField i = GetComponent <InputField >();
				i.contentType = InputField.ContentType.Standard;
				i.onValueChanged.AddListener(correctInputField);
			}
			else
			{
				Debug.LogWarning("There was no text component found");
			}
		}
	}

    static public bool corrected=false;
	/// <summary>
	/// Writing the text back raises onValueChanged again. The static flag makes that nested call
	/// skip shaping, then it is cleared so the next real edit is shaped. The flag is shared by
	/// every instance.
	/// </summary>
	void correctInputField(string newVal)
	{
		if( GetComponent<InputField>() != null && !corrected)
		{
            corrected = true;
            Debug.Log("Sent field was " + GetComponent<InputField>().text);
			GetComponent<InputField>().text = ArabicFixer.Fix(GetComponent<InputField>().text,tashkeel,hinduNumbers);
            
        }
        corrected = false;
        Debug.Log("End called");
    }

	//If called, this will correct whatever text is in the Text component or sent string variable 'text' in the inspector
	public void correctText()
	{
		if( GetComponent<Text>() != null)
		{
			if(text == string.Empty)
			{
				text = string.Empty + GetComponent<Text>().text;
			}
			GetComponent<Text>().text = ArabicFixer.Fix( text, tashkeel, hinduNumbers);
		}
	}

    //Changing English to arabic
    //Converting the sent string to arabic styled
    public static string changeEnglishToArabic(string englishString)
    {

        // Maps each Latin key to its Arabic letter. Any unmapped character stops the loop and
        // returns an error message instead of throwing. For example, "qw" gives ض then ص before
        // reverse().
        string arabicString = string.Empty;
        foreach (char c in englishString)
        {

            char arabicChar = changeLetterToArabic(c);
            // '*' is the not-found marker, so a literal '*' in the input also counts as unmapped.
            if (arabicChar == '*')
            {

                return "error sent letter was   " + c + "Which was not found in the list ";
            }
            else
            {
                arabicString = arabicString + arabicChar;

            }
        }
        arabicString = arabicString.reverse();
        return arabicString;

    }

    public static string changeArabicToEnglish(string arabicString)
    {
        //The string we wil return

        string englishString = string.Empty;
        // These UTF-8 byte conversions only log. The result comes from the loop below.
        System.Text.Encoding.UTF8.GetBytes(arabicString.ToCharArray());
        print("Arabic in string is" + System.Text.Encoding.UTF8.GetBytes(arabicString.ToCharArray()));
        foreach (var s in System.Text.Encoding.UTF8.GetBytes(arabicString.ToCharArray()))
        {
            print(s);
        }
        // For each char,Convert all the arabic chars to the standard Englisg chars
        foreach (char c in arabicString)
        {
            //Change the arabic char to english
            char englishChar = changeLetterToEnglish(c);
            //If the conversion is * which means its an inccorect conversion
            if (englishChar == '*')
            {
                //Return the error
                return "error sent letter was   " + c + "Which was not found in the list ";
            }
            //Else add it to the string
            else
            {
                englishString = englishString + englishChar;
            }
        }
        //When done, reverse the string to display correctly
        englishString = englishString.reverse();
        //return it
        return englishString;

    }
    //Changing Arabic letter to English. 
    public static char changeLetterToEnglish(char arabic)
    {
        //Argument is the arabic letter
        //Return the english converted letter
        switch (arabic)
        {
            case 'ض': return 'q';
            case 'ص': return 'w';
            case 'ث': return 'e';
            case 'ق': return 'r';
            case 'ف': return 't';
            case 'غ': return 'y';
            case 'ع': return 'u';
            case 'ه': return 'i';
            case 'خ': return 'o';
            case 'ح': return 'p';
            case 'ج': return 'a';
            case 'د': return 's';
            case 'ش': return 'd';
            case 'س': return 'f';
            case 'ي': return 'g';
            case 'ب': return 'h';
            case 'ل': return 'j';
            case 'ا': return 'k';
            case 'ت': return 'l';
            case 'ن': return 'z';
            case 'م': return 'x';
            case 'ك': return 'c';
            case 'ط': return 'v';
            case 'ئ': return 'b';
            case 'ء': return 'n';
            case 'ؤ': return 'm';
            case 'ر': return 'A';
            case 'ة': return 'B';
            case 'و': return 'C';
            case 'ز': return 'D';
            case 'ظ': return 'E';
            case 'ذ': return 'F';
            case 'إ': return 'G';
            case 'آ': return 'H';
            case 'أ': return 'I';
            case '١': return '1';
            case '٢': return '2';
            case '٣': return '3';
            case '٤': return '4';
            case '٥': return '5';
            case '٦': return '6';
            case '٧': return '7';
            case '٨': return '8';
            case '٩': return '9';
            case '٠': return '0';
            case ' ': return ' ';
            case '؟': return '?';
            default:return '*';
        }
    }
    //Converting English letter to arabic
    public static char changeLetterToArabic(char english)
    {
        // Logs every character converted.
        Debug.Log("Sent English = " + english);
        switch (english)
        {
            // Any key added here needs its reverse case in changeLetterToEnglish, or round trips
            // fail with the error message.
            case 'q': return 'ض';
            case 'w': return 'ص';
            case 'e': return 'ث';
            case 'r': return 'ق';
            case 't': return 'ف';
            case 'y': return 'غ';
            case 'u': return 'ع';
            case 'i': return 'ه';
            case 'o': return 'خ';
            case 'p': return 'ح';
            case 'a': return 'ج';
            case 's': return 'د';
            case 'd': return 'ش';
            case 'f': return 'س';
            case 'g': return 'ي';
            case 'h': return 'ب';
            case 'j': return 'ل';
            case 'k': return 'ا';
            case 'l': return 'ت';
            case 'z': return 'ن';
            case 'x': return 'م';
            case 'c': return 'ك';
            case 'v': return 'ط';
            case 'b': return 'ئ';
            case 'n': return 'ء';
            case 'm': return 'ؤ';
            case 'A': return 'ر';
            case 'B': return 'ة';
            case 'C': return 'و';
            case 'D': return 'ز';
            case 'E': return 'ظ';
            case 'F': return 'ذ';
            case 'G': return 'إ';
            case 'H': return 'آ';
            case 'I': return 'أ';
            case '1': return '١';
            case '2': return '٢';
            case '3': return '٣';
            case '4': return '٤';
            case '5': return '٥';
            case '6': return '٦';
            case '7': return '٧';
            case '8': return '٨';
            case '9': return '٩';
            case '0': return '٠';
            case ' ': return ' ';
            case '?': return '؟';


            default: return '*';
        }
    }


    public void addTextOfText(string s)

    {

        if (GetComponent<Text>() != null)
        {
            if (text == string.Empty)
            {
                text = string.Empty + GetComponent<Text>().text + s;

            }
            // The shaped string goes before the existing text with a leading space, so each
            // addition appears ahead of earlier ones.
            text = " " + ArabicFixer.Fix(s, tashkeel, hinduNumbers) +  GetComponent<Text>().text  ;
            GetComponent<Text>().text = text;
        }

    }

    public void ClearStatement()
    {
        // Precondition: a Text component must be attached.
        GetComponent<Text>().text = string.Empty;
    }
    void Update()

    {

        // Inspector toggles. Each runs its conversion once on the next frame and clears itself. If
        // both are set, Arabic-to-English runs first and its output is then converted back to
        // Arabic.
        if (convertToEnglish)
        {

            convertToEnglish = false;
            GetComponent<Text>().text = changeArabicToEnglish(GetComponent<Text>().text);


        }
        if (convertToArabic)
        {
            convertToArabic = false;
            GetComponent<Text>().text = changeEnglishToArabic(GetComponent<Text>().text);

        }

    }

}
