/*
 * Tests walk the scenes from the first scene through the main menu, gameplay and the lobby,
 * checking the board's set-up, the coin stake taken on play, tile taps and the computer's tile
 * choice. Every test relies on GameTest's constructor for a reset, and on its helpers to reach a
 * scene and read tiles. Assertions only hold after Host.Run or Host.Frame has let the loaded scene
 * advance, so the order of loads and time steps in each test matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void FirstSceneSendsToMainMenuOnlyTheFirstTime()
    {
        ToMainMenu();
        Assert.Equal("mainmenu", Scene);
        // After ToMainMenu has already passed through the first scene, loading it again must leave
        // the player there for a second rather than redirect.
        SceneManager.LoadScene(Scenes.First);
        Host.Run(1f);
        Assert.Equal(Scenes.First, Scene);

        Object.FindObjectOfType<LevelManager>().loadScene("gameplay");
        // One Host.Frame is needed after each scene change before the active scene name shows it.
        Host.Frame();
        Assert.Equal("gameplay", Scene);
        GameManager._instance.changeScene("mainmenu");
        Host.Frame();
        Assert.Equal("mainmenu", Scene);
        GameManager._instance.StartLobby();
        Host.Frame();
        Assert.Equal("Lobby", Scene);
    }

    [Fact]
    public void MainMenuBoardHasDistinctLettersNeighboursAndColouredSides()
    {
        SceneManager.LoadScene(Scenes.First);
        // At 1.9 seconds all 29 tiles exist, but neighbours are not linked and letters are hidden;
        // half a second later both are set.
        Host.Run(1.9f);
        Assert.Equal(29, TilesManager.Instance.allTiles.Count);
        Assert.All(Board, t => Assert.Empty(t.neighBourTiles));
        Assert.All(Board, t => Assert.False(Letter(t).GetComponent<SpriteRenderer>().enabled));
        Host.Run(0.5f);

        string[] letters = Board.Select(t => Letter(t).alphabetName).ToArray();
        // The board's letters must hold 25 distinct names, and each tile's letter must match the
        // Haroofnames entry at its index.
        Assert.Equal(25, letters.Distinct().Count());
        Assert.All(Board, t => Assert.Equal(AllHarfManagerInitializer.Instance.Haroofnames[t.index], Letter(t).alphabetName));
        // Neighbour names are sorted before comparing, so the order in which they were linked does
        // not matter; corner tile 11 has two neighbours and tile 33 has six.
        Assert.Equal(new[] { "12", "21" }, TileNamed("11").neighBourTiles.Select(t => t.name).OrderBy(n => n));
        Assert.Equal(6, TileNamed("33").neighBourTiles.Count);
        foreach (SideTiles side in TilesManager.Instance.allTiles.OfType<SideTiles>())
            AssertColor(side.mySideType == SideTiles.SideType.RED ? "d16666" : "70d56b", Shown(side));
        Assert.False(GameManager.playservicesAuthenticated);

        // About 8.1 seconds after the load (1.9 + 0.5 + 5.7), every letter must be shown.
        Host.Run(5.7f);
        Assert.All(Board, t => Assert.True(Letter(t).GetComponent<SpriteRenderer>().enabled));
        // Blacking out the sprite and running one more second checks that the tile's colour is put
        // back to d7d55c.
        TileNamed("11").transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.black;
        Host.Run(1f);
        AssertColor("d7d55c", Shown(TileNamed("11")));
    }

    [Theory]
    [InlineData(0, 120, 30f, 70, -20f)]
    [InlineData(1, 120, -60f, 20, -160f)]
    [InlineData(2, 150, -150f, 0, 0f)]
    public void PlayTakesTheStakeAndLoadsGameplay(int mode, int coins, float rating, int coinsLeft, float ratingLeft)
    {
        ToMainMenu();
        Constants.gameMode = mode;
        Constants.coins = coins;
        Constants.rating = rating;
        GameManager._instance.StartPlayScreen();
        Host.Run(1f);
        Assert.Equal("gameplay", Scene);
        Assert.Equal(coinsLeft, Constants.coins);
        Assert.Equal(ratingLeft, Constants.rating);
        Assert.True(GameManager._instance.transform.GetChild(0).position.y > 2.05f);
    }

    [Fact]
    public void PlayWithoutEnoughCoinsReturnsToMainMenu()
    {
        ToMainMenu();
        Constants.gameMode = 1;
        // The mode 1 stake is 100, so 99 is one coin short: play is refused and neither coins nor
        // rating change.
        Constants.coins = 99;
        GameManager._instance.StartPlayScreen();
        Host.Run(1f);
        Assert.Equal("mainmenu", Scene);
        Assert.Equal(99, Constants.coins);
        Assert.Equal(0f, Constants.rating);
    }

    [Fact]
    public void ReturningPlayersStoredCoinsPayTheStake()
    {
        // A fresh launch of the game, with a balance stored by an earlier one.
        var launch = new System.Runtime.Loader.AssemblyLoadContext("launch", true);
        // A fresh load context holds its own copies of these assemblies and so its own static
        // state, which makes Constants start as on a new launch.
        foreach (var type in new[] { typeof(Constants), typeof(Scenes), typeof(BoardTests) })
            launch.LoadFromAssemblyPath(type.Assembly.Location);
        // The test assembly is loaded last, so Last() finds the copy of BoardTests inside the new
        // context; the method is static because no instance of that copy is made.
        var play = launch.Assemblies.Last().GetType(nameof(BoardTests)).GetMethod(nameof(PlayWithStoredCoins));
        Assert.Equal("gameplay 20", play.Invoke(null, null));
        launch.Unload();
    }

    /// <summary>
    /// Runs inside the new context and redoes part of the constructor's setup there. With 120
    /// stored coins and the mode 1 stake of 100, it returns "gameplay 20".
    /// </summary>
    public static string PlayWithStoredCoins()
    {
        PlayerPrefs.SetInt("coins", 120);
        Debug.unityLogger.logEnabled = false;
        Scenes.Register();
        ToMainMenu();
        Constants.gameMode = 1;
        GameManager._instance.StartPlayScreen();
        Host.Run(1f);
        return Scene + " " + Constants.coins;
    }

    [Fact]
    public void TapFlashesTheTileBlueAndFadesBack()
    {
        ToMainMenu();
        GameTiles tile = TileNamed("22");
        Host.Tap(tile.gameObject);
        // The flash colour must show at 0.2 s, the blue channel must still be above 0.6 at 0.3 s,
        // and the tile must be back to d7d55c at 0.5 s. No question is opened in the main menu.
        Host.Run(0.2f);
        AssertColor("7384FB", Shown(tile));
        Host.Run(0.1f);
        Assert.True(Shown(tile).b > 0.6f);
        Host.Run(0.2f);
        AssertColor("d7d55c", Shown(tile));
        Assert.Null(QuestionManager.Instance);
    }

    [Fact]
    public void TapInGameplayChoosesAnUnclaimedGameTile()
    {
        ToGameplay();
        GameTiles tile = TileNamed("33");
        Host.Tap(tile.gameObject);
        Assert.Same(tile, QuestionManager.Instance.currentTile);
        Assert.True(TilesManager.canBlink);
        Assert.Equal(Color.black.r, Shown(tile).r);

        // After 34 is claimed, 33 loses its highlight. Tapping 33 again chooses it, and later taps
        // on the claimed 34 or on a side tile must not replace that choice.
        PlayerClaims("34");
        AssertColor("D7D55C", Shown(tile));
        Host.Tap(tile.gameObject);
        Host.Tap(TileNamed("34").gameObject);
        Host.Tap(TilesManager.Instance.allTiles.OfType<SideTiles>().First().gameObject);
        Assert.Same(tile, QuestionManager.Instance.currentTile);
    }

    [Fact]
    public void ComputerChoosesTheUnclaimedGameTile()
    {
        ToGameplay();
        // Every tile but 42 is marked as claimed, so AiSelectQuestion has only one tile to choose,
        // and its question must have exactly one correct answer.
        foreach (GameTiles tile in Board.Where(t => t.name != "42"))
            tile.turnedGreen = true;
        TilesManager.Instance.AiSelectQuestion();
        Assert.Same(TileNamed("42"), QuestionManager.Instance.currentTile);
        Assert.Equal(1, Answers.Count(o => o.isCorrect));
    }
}
