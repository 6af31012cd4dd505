using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on GameManager's child 0 and keeps every tile of the board.
/// </summary>
public class TilesManager : MonoBehaviour
{
    static TilesManager instance;
    // True while a chosen letter waits for its answer; Alphabets stops blinking once it is false.
    public static bool canBlink;
    public List<Tile> allTiles = new List<Tile>();

    public static TilesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TilesManager>();
            }
            return instance;
        }
    }

    public void giveMeYourTile(GameObject tile)
    {
        allTiles.Add(tile.GetComponent<Tile>());
    }

    /// <summary>
    /// Returns every game tile to unclaimed, as a won round ends.
    /// </summary>
    public void ResetBoard()
    {
        foreach (Tile tile in allTiles)
        {
            if (tile is GameTiles gameTile)
                gameTile.Reset();
        }
    }

    /// <summary>
    /// The computer chooses a random unclaimed game tile and its question is shown.
    /// </summary>
    public void AiSelectQuestion()
    {
        List<Tile> free = allTiles.FindAll(t => t.myType == Tile.Tiletype.GAMETILE && !t.turnedRed && !t.turnedGreen);
        if (free.Count > 0)
        {
            QuestionManager.Instance.ShowQuestion(free[Random.Range(0, free.Count)]);
        }
    }
}
