/*
 * Runs one answer button of a quiz question. setOptionContents puts Arabic-shaped text on the
 * first child's Text and records whether this option is correct. A player click colors the button,
 * adds 10 to Player1Score when correct, reports the choice to QuestionManager both statically and
 * through its instance, and restores the normal color one second later. An AI pick reports through
 * AiPlayerSelection instead.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
public class Options : MonoBehaviour
{
    // Start is called before the first frame update
    public string optionContent;
    public bool isCorrect;
    /// <summary>
    /// These colors are assigned in Start, so Answer and changeColor rely on Start having run
    /// first.
    /// </summary>
    private Color32 correctAnswerColor;
    private Color32 wrongAnswerColor;
    private Color32 normalColor;
    public int index;
    void Start()
    {
        correctAnswerColor = new Color32(112, 213, 101, 255);
        wrongAnswerColor = new Color32(209, 102, 102, 255);
        normalColor = new Color32(255, 255, 255, 255);
    }
    void OnEnable()
    {

    }

    public void setOptionContents(string contents, bool iscorrect)
    {
        // Both shaping flags are fixed to true here: tashkeel and Hindu numerals are always
        // applied.
        transform.GetChild(0).GetComponent<Text>().text = ArabicFixer.Fix(contents, true, true);
        isCorrect = iscorrect;
    }
    public void Answer()
    {



        if (isCorrect)
        {
            gameObject.GetComponent<Image>().color = correctAnswerColor;
            // Only a correct player answer adds 10 points here; wrong answers add nothing and play
            // the wrong-answer clip.
            ScoreManager.Player1Score += 10;
            QuestionManager.AnswerSelected(true,index);
            QuestionManager.Instance.selecttheAnswer(true,index);
        }
        else
        {
            
            gameObject.GetComponent<Image>().color = wrongAnswerColor;
            QuestionManager.AnswerSelected(false,index);
            QuestionManager.Instance.selecttheAnswer(false,index);
            SoundManager.instance.PlayWrongAnswerClip();
        }
        // Both branches reset the color after 1 s, so the result color shows only briefly.
        Invoke("resetColor", 1f);
    }
    public void AnswerByAI()
    {
        // The AI answers only while the player has not already given the right answer.
        if (Constants.playerhasgiventheRightAnswer == false)
        {
            if (isCorrect)
            {

                QuestionManager.Instance.AiPlayerSelection(true, index, 10);
                // After a correct AI answer, the AI picks the next tile after a random 3 to 6
                // seconds, for example 4.2 s.
                Invoke("ChooseQuestionByAI", UnityEngine.Random.Range(3f, 6f));
          
            }
            else
            {
                QuestionManager.Instance.AiPlayerSelection(false, index, 10);

            }
        }
        
    }
    public void ChooseQuestionByAI()
    {
        TilesManager.Instance.AiSelectQuestion();
    }
    public void changeColor(bool correct)
    {
        if (correct)
        {
            gameObject.GetComponent<Image>().color = correctAnswerColor;
        }
        else
        {
            gameObject.GetComponent<Image>().color = wrongAnswerColor;
            // A wrong option is also made non-interactive, so it cannot be chosen again.
            GetComponent<Button>().interactable = false;
        }
    }
    public void resetColor()
    {
        gameObject.GetComponent<Image>().color = normalColor;
    }
}
