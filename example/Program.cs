// The start: does the Unity engine's part, and no more. It builds what the scenes hold, runs the
// frames and delivers the user's taps and clicks; what it prints comes from the scripts in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Debug.unityLogger.logEnabled = false;
Scenes.Register();
// Only records the scene name; the scene is built at the first frame that Host.Run below runs.
SceneManager.LoadScene(Scenes.First);
Host.Run(10f);
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
// Side tiles are left out, so only claimable tiles are listed and picked.
List<GameTiles> board = TilesManager.Instance.allTiles.OfType<GameTiles>().ToList();
// Each tile's letter sits on the Alphabets of its child 1.
Console.WriteLine("Board: " + string.Join(" ", board.Select(t => t.name + ":" + t.transform.GetChild(1).GetComponent<Alphabets>().alphabetName)));

// A shop button, then the Play button.
UnityEngine.Object.FindObjectOfType<CoinsManager>().addCoins(150);
// Read from the Text tagged "coins" that the main menu scene creates.
Console.WriteLine("Coins: " + GameObject.FindWithTag("coins").GetComponent<Text>().text);
Constants.username = "Player";
Constants.otherplayerusername = "Computer";
GameManager._instance.StartPlayScreen();
Host.Run(1f);
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", coins after the stake: " + Constants.coins);

// Last colour printed per tile, so each claim is printed once until the tile's colour changes.
var shown = new Dictionary<GameTiles, string>();
void ReportClaims()
{
    foreach (GameTiles tile in board)
    {
        Color c = tile.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
        // Red when red exceeds green by more than 0.2, green the reverse: (1, 0.3, 0.3) reads red,
        // and a near-grey colour reads unclaimed.
        string seen = c.r > c.g + 0.2f ? "red" : c.g > c.r + 0.2f ? "green" : "";
        if (seen != "" && (!shown.TryGetValue(tile, out string before) || before != seen))
            Console.WriteLine($"{Time.time,6:F1}s  tile {tile.name} ({tile.transform.GetChild(1).GetComponent<Alphabets>().alphabetName}) claimed by {seen}");
        shown[tile] = seen;
    }
}

// Fixed seed, so every run picks the same tiles.
var random = new System.Random(7);
Button[] answers = AIManager.Instance.ChoicesButtons;
bool chooseLetter = true;
int nextAnswer = 0;
while (!Constants.gameisover && Time.time < 900f)
{
    Tile current = QuestionManager.Instance.currentTile;
    if (chooseLetter)
    {
        List<GameTiles> free = board.Where(t => !t.turnedRed && !t.turnedGreen).ToList();
        if (free.Count == 0)
            break;
        Host.Tap(free[random.Next(free.Count)].gameObject);
        chooseLetter = false;
    }
    else if (!current.turnedRed && !current.turnedGreen)
    {
        // Buttons are tried in turn, 0, 1, 2, 3, 0 and so on; one that is not interactable uses up
        // its turn without a click.
        Button button = answers[nextAnswer++ % answers.Length];
        if (button.interactable)
        {
            button.GetComponent<Options>().Answer();
            // A right answer leads to choosing a new letter; a wrong one keeps answering with the
            // next button.
            chooseLetter = button.GetComponent<Options>().isCorrect;
        }
    }
    ReportClaims();
    // Up to 60 frames between moves, reporting after each, stopping as soon as the game is over.
    for (int frame = 0; frame < 60 && !Constants.gameisover; frame++)
    {
        Host.Frame();
        ReportClaims();
    }
}
Host.Run(1.5f);

GameOverObject results = UnityEngine.Object.FindObjectOfType<GameOverObject>();
Console.WriteLine();
Console.WriteLine(results.textinMiddle.text);
Console.WriteLine($"red:   {results.rednameText.text} {results.redPlayerstatusText.text}  coins {results.redCoins.text}  bet {results.redbetCoins.text}  ranking {results.redRanking.text}");
Console.WriteLine($"green: {results.greennameText.text} {results.greenPlayerstatusText.text}  coins {results.greenCoins.text}  bet {results.greenbetCoins.text}  ranking {results.greenRanking.text}");
Console.WriteLine("Coins left: " + Constants.coins);
