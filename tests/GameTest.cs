/*
 * Serves as the base of the test classes. Its constructor resets Host, registers the scenes, seeds
 * Random and sets static game state back to zero or false, because statics outlive each test
 * within one process. For the same reason, the assembly attribute turns off parallel runs. Helpers
 * reach the main menu or gameplay by loading the first scene and advancing Host time, and they
 * read letters and colours from tiles by fixed child positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh on the Unity stand-in, with the example's scenes.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        // A fixed seed makes random choices repeat from run to run.
        Random.InitState(1);
        Debug.unityLogger.logEnabled = false;
        // Tests play as master unless ToGameplay is given false.
        PhotonNetwork.isMasterClient = true;
        Constants.firsttime = Constants.gameisover = Constants.playerhasgiventheRightAnswer = false;
        Constants.girlSelected = Constants.girlSelectedByOtherPlayer = Constants.turnedblack = Constants.otherturnedblack = false;
        Constants.coins = Constants.gameMode = Constants.othergameMode = 0;
        Constants.rating = 0;
        ScoreManager.Player1Score = ScoreManager.Player2Score = 0;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>The first scene, which sends to the main menu, and the board set up there.</summary>
    protected static void ToMainMenu()
    {
        SceneManager.LoadScene(Scenes.First);
        // Ten seconds covers the redirect and the board set-up, which BoardTests sees finished by
        // about 8.1 seconds.
        Host.Run(10f);
    }

    protected static void ToGameplay(bool master = true)
    {
        ToMainMenu();
        PhotonNetwork.isMasterClient = master;
        // With the game mode reset to 0, 50 coins exactly covers the stake.
        Constants.coins = 50;
        GameManager._instance.StartPlayScreen();
        Host.Run(0.5f);
    }

    protected static List<GameTiles> Board => TilesManager.Instance.allTiles.OfType<GameTiles>().ToList();
    protected static GameTiles TileNamed(string name) => Board.First(t => t.name == name);
    /// <summary>
    /// Child 0 of a tile holds its sprite and child 1 holds its letter; these helpers depend on
    /// that order.
    /// </summary>
    protected static Alphabets Letter(Tile tile) => tile.transform.GetChild(1).GetComponent<Alphabets>();
    protected static Color Shown(Tile tile) => tile.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
    protected static Options[] Answers => AIManager.Instance.ChoicesButtons.Select(b => b.GetComponent<Options>()).ToArray();
    /// <summary>
    /// Single throws unless exactly one answer is marked correct.
    /// </summary>
    protected static Options Right => Answers.Single(o => o.isCorrect);
    protected static Options Wrong => Answers.First(o => !o.isCorrect);
    protected static GameOverObject Results => Object.FindObjectOfType<GameOverObject>();

    /// <summary>
    /// Compares red, green and blue to three decimal places and ignores alpha.
    /// </summary>
    protected static void AssertColor(string hex, Color actual)
    {
        Color expected = Constants.HexToColor(hex);
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
    }

    /// <summary>The player taps the tile and picks the right answer.</summary>
    protected static void PlayerClaims(string tile)
    {
        Host.Tap(TileNamed(tile).gameObject);
        Right.Answer();
    }
}
