/*
 * Drives the color of a letter tile's parent background, which is the parent's first child sprite.
 * Every enabled instance subscribes to one static event. startBlinking raises it, so each
 * unanswered tile stops blinking and resets to the base color D7D55CFF, and then starts its own
 * blink loop. startBlinkingGreen and startBlinkingRed mark the tile answered, tell the parent
 * GameTiles, and keep the result color until GameTiles clears its flag. On the main menu the
 * letter sprite appears after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Alphabets : MonoBehaviour
{
    public delegate void BlinkAction();
    /// <summary>
    /// Static, so a single event is shared by every enabled Alphabets, and raising it calls
    /// otherQuestionClicked on each subscriber, including the one that raised it.
    /// </summary>
    public static event BlinkAction OnQuestionClicked;
    /// <summary>
    /// Once true, this tile ignores the event, so its green or red result color is not overwritten.
    /// </summary>
    public bool answered;
    public Sprite alphabetSprite;
    public string alphabetName;
    public static void stopBlink()
    {
        OnQuestionClicked();
    }
    private void OnEnable()
    {
        // Each enable starts unanswered and subscribes, and OnDisable removes the handler so
        // disabled tiles are not called.
        answered = false;
        OnQuestionClicked += otherQuestionClicked;
    }
    private void OnDisable()
    {
        OnQuestionClicked -= otherQuestionClicked;
    }
    public void otherQuestionClicked()
    {
        if(!answered)
        {
            // StopCoroutine with a name only halts coroutines started by that name, which is why
            // blinking is always started with a string.
            StopCoroutine("blinking");
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color =Constants.HexToColor("D7D55CFF");
        }
    }

    void Start()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "mainmenu")
        {
            GetComponent<SpriteRenderer>().enabled = false;
            // On the main menu the letter stays hidden until EnableTileHarf runs after a random 4
            // to 8 seconds, for example 5.3 s.
            Invoke("EnableTileHarf", UnityEngine.Random.Range(4f, 8f));
        }
    }

    public void startBlinking()
    {
        // Raising the event first stops every unanswered tile's blink, this one included, so only
        // one blink loop runs once the new one starts.
        OnQuestionClicked();
        StartCoroutine("blinking");
    }
    public void startBlinkingGreen()
    {
        answered = true;
        transform.parent.GetComponent<GameTiles>().turnToColorGreen();
        StartCoroutine(turnGreen());
    }
    public void startBlinkingRed()
    {
        answered = true;
        transform.parent.GetComponent<GameTiles>().turnToColorRed();
        StartCoroutine(turnRed());
    }
    /// <summary>
    /// Shows black and then the base color, each for a random 0 to 0.5 s, so one cycle lasts at
    /// most 1 s, and restarts by name while TilesManager.canBlink is true.
    /// </summary>
    IEnumerator blinking()
    {
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Color.black;
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f,0.5f));
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("D7D55CFF");
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.5f));
        if (TilesManager.canBlink) { 
            StartCoroutine("blinking");
        }
    }
    IEnumerator turnGreen()
    {
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("70D56BFF");
        // A zero wait resumes on a later frame, so the color is reapplied every frame until
        // GameTiles clears turnedGreen, and then the base color returns.
        yield return new WaitForSeconds(0f);
        if (transform.parent.GetComponent<GameTiles>().turnedGreen == true)
        { 
            StartCoroutine(turnGreen());
        }
        else
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("D7D55CFF");
        }
    }
    IEnumerator turnRed()
    {
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("D16666FF");
        yield return new WaitForSeconds(0f);
        // Same per-frame loop as turnGreen, ending when GameTiles clears turnedRed.
        if (transform.parent.GetComponent<GameTiles>().turnedRed == true)
        {
            StartCoroutine(turnRed());
        }
        else
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("D7D55CFF");
        }
    }
    public void turnBasic()
    {
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().color = Constants.HexToColor("D7D55CFF");
    }
    void EnableTileHarf()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
