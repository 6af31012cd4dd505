/*
 * Builds each scene's objects in a callback that Host runs by scene name, after it has destroyed
 * the old scene's root objects. Register maps Loading, mainmenu and gameplay to their builders;
 * Loading gets only a LevelManager. MainMenu lays out the numbered hex board under the
 * TilesManager, then adds GameManager. Gameplay wires the question panel, its four answer buttons,
 * the managers, the sound clips and the hidden results panel through public fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes hold, built as the Unity editor would hold and wire them.
/// </summary>
public static class Scenes
{
    public const string First = "Loading";

    public static void Register()
    {
        Host.scenes[First] = () => new GameObject("LevelManager").AddComponent<LevelManager>();
        Host.scenes["mainmenu"] = MainMenu;
        Host.scenes["gameplay"] = Gameplay;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    /// <summary>A tile: named by its number, with its SpriteRenderer and a sprite as child 0.</summary>
    static T Tile<T>(GameObject parent, int number, float x, float y) where T : Tile, new()
    {
        GameObject tile = Child(parent, number.ToString());
        tile.transform.localPosition = new Vector3(x, y, 0f);
        tile.AddComponent<SpriteRenderer>();
        Child(tile, "sprite").AddComponent<SpriteRenderer>();
        return tile.AddComponent<T>();
    }

    /// <summary>
    /// A 5 by 5 hex board, 1 unit between neighbours: red links the left and right walls, green
    /// the upper and lower ones; a side tile beyond each wall.
    /// </summary>
    static void MainMenu()
    {
        new GameObject("AllHarfManagerInitializer").AddComponent<AllHarfManagerInitializer>();
        new GameObject("CoinsLabel") { tag = "coins" }.AddComponent<Text>();
        new GameObject("CoinsManager").AddComponent<CoinsManager>();
        GameObject manager = new GameObject("GameManager");
        GameObject tiles = Child(manager, "Tiles");
        tiles.AddComponent<TilesManager>();
        for (int row = 0; row < 5; row++)
        {
            for (int col = 0; col < 5; col++)
            {
                // The tile number is (row + 1) * 10 + col + 1, so 11 to 55. Each row shifts half a
                // unit right and 0.866 down, which keeps neighbours 1 unit apart: row 1 col 0 sits
                // at (0.5, -0.866), 1 unit from 11 at the origin.
                GameTiles tile = Tile<GameTiles>(tiles, (row + 1) * 10 + col + 1, col + 0.5f * row, -0.866f * row);
                // Columns 0 and 4 mark the red walls, rows 0 and 4 the green ones.
                tile.isFirstTileFromNeighbourInitializer = col == 0;
                tile.isFirstTileFromNeighbourRightInitializer = col == 4;
                tile.isFirstTileFromNeighbourGreenInitializer = row == 0;
                tile.isFirstTileFromNeighbourRightGreenInitializer = row == 4;
            }
        }
        // Row and column of each side tile, one step beyond a wall: {2, -1} is number 30 at (0,
        // -1.732), left of row 2. The first two are red and the last two green.
        int[,] sides = { { 2, -1 }, { 2, 5 }, { -1, 2 }, { 5, 2 } };
        for (int i = 0; i < 4; i++)
        {
            int row = sides[i, 0], col = sides[i, 1];
            Tile<SideTiles>(tiles, (row + 1) * 10 + col + 1, col + 0.5f * row, -0.866f * row).mySideType =
                i < 2 ? SideTiles.SideType.RED : SideTiles.SideType.GREEN;
        }
        manager.AddComponent<GameManager>();
    }

    /// <summary>
    /// The question panel with four answer buttons, the managers, and the inactive results panel.
    /// </summary>
    static void Gameplay()
    {
        GameObject panel = new GameObject("QuestionPanel");
        panel.AddComponent<Text>();
        Fix3dTextCS statement = panel.AddComponent<Fix3dTextCS>();
        Button[] buttons = new Button[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = Child(panel, "Answer" + i);
            button.AddComponent<Options>().index = i;
            button.AddComponent<Image>();
            buttons[i] = button.AddComponent<Button>();
            Child(button, "Text").AddComponent<Text>();
        }
        // The same array that QuestionManager fills with a question's options and searches by
        // Options.index for the computer's pick.
        new GameObject("AIManager").AddComponent<AIManager>().ChoicesButtons = buttons;
        // ShowQuestion clears this component and adds each statement to it.
        new GameObject("QuestionManager").AddComponent<QuestionManager>().questionStatement = statement;

        GameObject sound = new GameObject("SoundManager");
        // PlayWrongAnswerClip plays through the AudioSource on this same object.
        sound.AddComponent<AudioSource>();
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.winClip = new AudioClip { name = "win" };
        sounds.loseClip = new AudioClip { name = "lose" };
        sounds.wrongAnswerClip = new AudioClip { name = "wrong" };

        GameObject results = new GameObject("GameOver");
        // Inactive from the start, so Host's frames run none of its scripts until
        // ScoreManager.GameOver turns it on.
        results.SetActive(false);
        results.AddComponent<AudioSource>();
        GameOverObject gameOver = results.AddComponent<GameOverObject>();
        GameObject faces = Child(results, "Faces");
        // Every public Text field gets its own child named after the field; every public Image
        // field goes under Faces.
        foreach (var field in typeof(GameOverObject).GetFields())
        {
            if (field.FieldType == typeof(Text))
                field.SetValue(gameOver, Child(results, field.Name).AddComponent<Text>());
            else if (field.FieldType == typeof(Image))
                field.SetValue(gameOver, Child(faces, field.Name).AddComponent<Image>());
        }
        gameOver.WinString = "فوز";
        gameOver.LoseString = "خسارة";
        new GameObject("ScoreManager").AddComponent<ScoreManager>().gameOverPanel = results;
    }
}
