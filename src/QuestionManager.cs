using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the question of a chosen tile and settles the picks of the player and the computer.
/// The questions come from Resources/questions.txt: line i belongs to the letter at index i of
/// AllHarfManagerInitializer.Haroofnames, as "statement|right answer|wrong|wrong|wrong".
/// </summary>
public class QuestionManager : MonoBehaviour
{
    static QuestionManager instance;
    public Fix3dTextCS questionStatement;
    public Tile currentTile;
    public QuestionAndOptions currentQuestion;
    public List<QuestionAndOptions> questions = new List<QuestionAndOptions>();
    bool questionOpen;

    public static QuestionManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuestionManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        foreach (string line in Resources.Load<TextAsset>("questions").text.Split('\n'))
        {
            string[] parts = line.Trim().Split('|');
            if (parts.Length < 5)
                continue;
            QuestionAndOptions question = new QuestionAndOptions();
            question.QuestionStatement = parts[0];
            Options[] options = { question.Option1, question.Option2, question.Option3, question.Option4 };
            for (int i = 0; i < options.Length; i++)
            {
                options[i].optionContent = parts[i + 1];
                options[i].isCorrect = i == 0;
            }
            questions.Add(question);
        }
    }

    /// <summary>
    /// Makes the tile the current one, blinks its letter, shows its question on the answer
    /// buttons in a random order, and gives the computer its chance to answer.
    /// </summary>
    public void ShowQuestion(Tile tile)
    {
        currentTile = tile;
        currentQuestion = questions[tile.index];
        questionOpen = true;
        TilesManager.canBlink = true;
        Constants.playerhasgiventheRightAnswer = false;
        tile.transform.GetChild(1).GetComponent<Alphabets>().startBlinking();

        questionStatement.ClearStatement();
        questionStatement.addTextOfText(currentQuestion.QuestionStatement);
        List<Options> options = new List<Options> { currentQuestion.Option1, currentQuestion.Option2, currentQuestion.Option3, currentQuestion.Option4 };
        options.Shuffle();
        Button[] buttons = AIManager.Instance.ChoicesButtons;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Options>().setOptionContents(options[i].optionContent, options[i].isCorrect);
            buttons[i].GetComponent<Options>().resetColor();
            buttons[i].interactable = true;
        }
        AIManager.Instance.aicananswer();
    }

    public static void AnswerSelected(bool correct, int index)
    {
        if (correct)
        {
            Constants.playerhasgiventheRightAnswer = true;
        }
    }

    /// <summary>
    /// A right pick claims the current tile in this player's colour: red on the master client,
    /// green on the other.
    /// </summary>
    public void selecttheAnswer(bool correct, int index)
    {
        if (questionOpen && correct)
        {
            Claim(PhotonNetwork.isMasterClient);
        }
    }

    /// <summary>
    /// The computer's pick shows on its button; a right one claims the current tile in the
    /// other player's colour and adds the points to the computer's score.
    /// </summary>
    public void AiPlayerSelection(bool correct, int index, int points)
    {
        if (!questionOpen)
            return;
        foreach (Button button in AIManager.Instance.ChoicesButtons)
        {
            if (button.GetComponent<Options>().index == index)
            {
                button.GetComponent<Options>().changeColor(correct);
            }
        }
        if (correct)
        {
            ScoreManager.Player2Score += points;
            Claim(!PhotonNetwork.isMasterClient);
        }
    }

    void Claim(bool red)
    {
        questionOpen = false;
        TilesManager.canBlink = false;
        Alphabets letter = currentTile.transform.GetChild(1).GetComponent<Alphabets>();
        if (red)
            letter.startBlinkingRed();
        else
            letter.startBlinkingGreen();
    }
}
