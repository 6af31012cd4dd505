using UnityEngine;

/// <summary>
/// Keeps the scores and ends the match. The results panel is the GameOverObject's game object,
/// wired by the scene and inactive until the match is over.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static int Player1Score;
    public static int Player2Score;
    public static ScoreManager Instance;
    public GameObject gameOverPanel;

    void Awake()
    {
        Instance = this;
        Constants.gameisover = false;
    }

    /// <summary>
    /// Shows the results once, for the first call of the match.
    /// </summary>
    public void GameOver(bool myplayerwon)
    {
        if (Constants.gameisover)
            return;
        GameOverObject.myplayerwon = myplayerwon;
        Constants.gameisover = true;
        gameOverPanel.SetActive(true);
    }
}
