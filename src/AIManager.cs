/*
 * Simulates an opponent answering a multiple-choice question. aicananswer schedules a delayed
 * check, and that check presses an answer button through its Options component, usually the
 * correct one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIManager : MonoBehaviour {
    public Button[] ChoicesButtons;
    static AIManager instance;

    /// <summary>
    /// Finds the scene's AIManager on first use and caches it. It stays null if no AIManager
    /// exists.
    /// </summary>
    public static AIManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<AIManager>();
            }
            return instance;
        }
    }

	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
    public void aicananswer()
    {
        if (!Constants.gameisover)
        {
            // Invoke looks the method up by its name string, so checkfortheAnswer must keep that
            // exact name.
            Invoke("checkfortheAnswer", Random.Range(3f, 10f));

        }
    }
    void checkfortheAnswer()
    {
        // Integer Random.Range excludes the maximum, so roll runs from 0 to 4. One time in five a
        // random button is pressed, and it may still be the right one; otherwise every button
        // marked correct is pressed.
        int roll = Random.Range(0, 5);
        if(roll == 1)
        {
            ChoicesButtons[Random.Range(0, ChoicesButtons.Length)].GetComponent<Options>().AnswerByAI();
        }
        else
        {
            for (int i = 0; i < ChoicesButtons.Length; i++)
            {
                if (ChoicesButtons[i].GetComponent<Options>().isCorrect)
                {
                    Debug.Log("Checked for the answer");
                    ChoicesButtons[i].GetComponent<Options>().AnswerByAI();
                }
            }
        }
       
    }
}
