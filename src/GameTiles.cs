/*
 * Drives a letter tile on the board by setting its colour and letter, finding nearby tiles, and
 * working out whether a chain of claimed tiles carries both of its colour's wall flags. Start, or
 * inLobby, sets the tile up, places a letter child on it, registers it with the TilesManager and,
 * two seconds later, collects nearby tiles as neighbours. The checkifred coroutine then reruns
 * turnToColorRed or turnToColorGreen once a second for a claimed tile. Those methods copy wall
 * flags from same-coloured neighbours and start a depth-first walk that spreads the flags along
 * the chain. When both walls meet, the walk calls ScoreManager.GameOver and
 * TilesManager.ResetBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTiles : Tile
{
    /// <summary>
    /// Sprite and name of the letter this tile shows; populateHaroof fills it first and
    /// populateHaroofOtherPlayer overwrites it with the other player's choice.
    /// </summary>
    Harf myHarf = new Harf();
    /// <summary>
    /// The "harf" child built by populateHaroof; the other methods reach the same object as
    /// transform.GetChild(1).
    /// </summary>
    GameObject mygameobject;


    private void OnEnable()
    {
    }

    /// <summary>
    /// Repeats Start's setup and then clears the tile, but only when the active scene is named
    /// "Lobby"; the two scene arguments are not read.
    /// </summary>
    void inLobby(UnityEngine.SceneManagement.Scene previousScene, UnityEngine.SceneManagement.Scene newScene)
    {

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby")
        {
            // base.Start makes a new, empty neighBourTiles list, so the findNeighBourTiles call
            // two seconds later fills it afresh instead of adding duplicates.
            base.Start();

            myType = Tiletype.GAMETILE;

             myColor = new Color(0f, 0f, 0f, 0f);
                myColor = myColor.hexToColor("#d7d55c");

            populateHaroof();

            childSprite.GetComponent<SpriteRenderer>().color = myColor;
            Invoke("findNeighBourTiles", 2.0f);

            GameManager._instance.gameObject.transform.GetChild(0).GetComponent<TilesManager>().giveMeYourTile(this.gameObject);
            Reset();



        }
    }

    // Use this for initialization
    new void Start()
    {
        // Must come first: it sets childSprite, creates neighBourTiles and parses myNumber from
        // the object name, all of which are used below.
        base.Start();

        myType = Tiletype.GAMETILE;

        myColor = new Color(0f, 0f, 0f, 0f);
        // The transparent Color only serves as the target of the hexToColor call, whose result
        // replaces it.
        myColor = myColor.hexToColor("#d7d55c");

        populateHaroof();

        childSprite.GetComponent<SpriteRenderer>().color = myColor;
        // Invoke by name runs findNeighBourTiles after two seconds; until then neighBourTiles is
        // empty, so a claim made earlier finds no neighbours to take flags from.
        Invoke("findNeighBourTiles", 2.0f);

        // Hands this tile to the TilesManager found on GameManager's first child, so GetChild(0)
        // must hold that component.
        GameManager._instance.gameObject.transform.GetChild(0).GetComponent<TilesManager>().giveMeYourTile(this.gameObject);

        // On the main menu the tile is cleared at once and recoloured nine seconds later by
        // changeColors.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "mainmenu")
        {
                Reset();
                Invoke("changeColors", 9.0f);
        }

        // Started in every scene, so each game tile polls its claimed state for as long as it
        // lives.
        StartCoroutine(checkifred());
    }

    /// <summary>
    /// Each pass re-runs the whole connection check for a claimed tile. A win resets the whole
    /// board, so no tile of the finished round is checked again.
    /// </summary>
    IEnumerator checkifred()
    {
        // turnToColorRed sets turnedGreen to false, so at most one of the two checks runs in one
        // pass.
        if(turnedRed)
        {
            turnToColorRed();
            Debug.Log("yes red");
        }

        if(turnedGreen)
        {
            turnToColorGreen();
            Debug.Log("yes green");
        }

        yield return new WaitForSeconds(1.0f);
        // Each pass starts a new copy of the coroutine instead of looping, which keeps one second
        // between checks.
        StartCoroutine(checkifred());

    }

    public void Reset()
    {
       
        turnedRed = false;
        turnedGreen = false;

        // Whitens the renderer on the tile itself; the colour that Start gave child 0 stays as it
        // was.
        GetComponent<SpriteRenderer>().color = Color.white;
            transform.GetChild(1).GetComponent<Alphabets>().answered = false;
            isFirstTileFromNeighbour = false;
            isFirstTileFromNeighbourGreen = false;
            isFirstTileFromNeighbourRightGreen = false;
            isFirstTileFromNeighbourRight = false;
            // Restores the wall flags this tile starts with from the Initializer fields; every
            // other flag stays false, so connections from the last round are gone.
            if (isFirstTileFromNeighbourInitializer)
            {
                isFirstTileFromNeighbour = true;
            }
            if (isFirstTileFromNeighbourGreenInitializer)
            {
                isFirstTileFromNeighbourGreen = true;
            }

            if (isFirstTileFromNeighbourRightGreenInitializer)
            {
                isFirstTileFromNeighbourRightGreen = true;
            }

            if (isFirstTileFromNeighbourRightInitializer)
            {
                isFirstTileFromNeighbourRight = true;
            }
            transform.GetChild(1).GetComponent<Alphabets>().turnBasic();
    }

    /// <summary>
    /// Marks the tile green, pulls green wall flags from green neighbours, and then starts a
    /// connection walk from this tile.
    /// </summary>
    public void turnToColorGreen()
    {
        turnedRed = false;
        turnedGreen = true;

        List<GameObject> lastCheckedTiles = new List<GameObject>();

        for (int i = 0; i < neighBourTiles.Count; i++)
        {
            // A flag is taken only from a neighbour that is itself green; for example, a green
            // neighbour holding isFirstTileFromNeighbourGreen gives this tile that flag too. Flags
            // are set here and never cleared.
            if(neighBourTiles[i].isFirstTileFromNeighbourGreen && neighBourTiles[i].turnedGreen)
            isFirstTileFromNeighbourGreen = true;

            if(neighBourTiles[i].isFirstTileFromNeighbourRightGreen && neighBourTiles[i].turnedGreen)
            isFirstTileFromNeighbourRightGreen = true;
        }

        // Only logs; the round actually ends inside checkNeighbourTilesGreen.
        if(isFirstTileFromNeighbourGreen && isFirstTileFromNeighbourRightGreen)
        {
            Debug.Log("<color=Green>Game should be over</color>");
        }
        // A fresh visited list per call, so each recheck walks the chain again from scratch.
        checkNeighbourTilesGreen(lastCheckedTiles, isFirstTileFromNeighbourGreen, isFirstTileFromNeighbourRightGreen);
    }

    /// <summary>
    /// Mirror of turnToColorGreen for red, using the flag pair without Green in its name.
    /// </summary>
    public void turnToColorRed()
    {

        turnedRed = true;
        turnedGreen = false;

        List<GameObject> lastCheckedTiles = new List<GameObject>();

        for (int i = 0; i < neighBourTiles.Count; i++)
        {
            if (neighBourTiles[i].isFirstTileFromNeighbour && neighBourTiles[i].turnedRed)
                isFirstTileFromNeighbour = true;

            if (neighBourTiles[i].isFirstTileFromNeighbourRight && neighBourTiles[i].turnedRed)
                isFirstTileFromNeighbourRight = true;
        }

        if (isFirstTileFromNeighbour && isFirstTileFromNeighbourRight)
        {
            Debug.Log("<color=Red>Game should be over</color>");
        }
        checkNeighbourTiles(lastCheckedTiles, isFirstTileFromNeighbour, isFirstTileFromNeighbourRight);
    }


    /// <summary>
    /// Treats every other tile in TilesManager.Instance.allTiles within 1.5 world units as a
    /// neighbour, side tiles included.
    /// </summary>
    void findNeighBourTiles()
    {
        foreach (Tile tile in TilesManager.Instance.allTiles)
        {
            if (Vector2.Distance(this.transform.position, tile.transform.position) < 1.5 && tile.gameObject != this.gameObject)
            {
                addToNeighBourTiles(tile);
            }
        }
    }

    /// <summary>
    /// Sets the child sprite back to the same yellow that Start uses.
    /// </summary>
    void changeColors()
    {

        myColor = new Color(0f, 0f, 0f, 0f);
        myColor = myColor.hexToColor("#d7d55c");

        childSprite.GetComponent<SpriteRenderer>().color = myColor;
    }
    //on taping only one tiles gets changed so we need to check if other neighbour tiles of the old tiles is also of the same type
    //Checking for green tiles
    public void checkNeighbourTilesGreen(List<GameObject> lastCheckedTiles, bool connectedfromleft, bool connectedfromright)
    {
        // Depth-first walk over green neighbours; each such neighbour must carry a GameTiles
        // component for the recursive call to work.
        foreach (Tile tile in neighBourTiles)
        {
            if (tile.turnedGreen)
            {
                bool canContinue = true;

                // Skips a neighbour already in lastCheckedTiles, which stops the walk from
                // bouncing back along its own path.
                for (int i = 0; i < lastCheckedTiles.Count; i++)
                {
                    if (tile.gameObject == lastCheckedTiles[i])
                    {
                        canContinue = false;
                        break;
                    }
                }
                if (canContinue)
                {

                    // Takes the caller's flags before passing them on, so a wall reached anywhere
                    // earlier in the chain reaches every later tile.
                    if (connectedfromleft)
                    {
                        isFirstTileFromNeighbourGreen = true;
                    }

                    if (connectedfromright)
                    {
                        isFirstTileFromNeighbourRightGreen = true;
                    }

                    // Records the current tile, not the neighbour; a tile that recurses into
                    // several neighbours is added once per neighbour.
                    lastCheckedTiles.Add(this.gameObject);
                    tile.gameObject.GetComponent<GameTiles>().checkNeighbourTilesGreen(lastCheckedTiles, isFirstTileFromNeighbourGreen, isFirstTileFromNeighbourRightGreen);
                    if (Constants.gameisover) return;
                }
            }
        }
        // Win when this one tile holds both green wall flags.
        if (isFirstTileFromNeighbourGreen && isFirstTileFromNeighbourRightGreen)
        {
            Debug.Log("<color=green>Game Win</color>");
            // Green wins report false on the master client and true elsewhere; the red checks use
            // the opposite mapping.
            if (PhotonNetwork.isMasterClient)
            {
                ScoreManager.Instance.GameOver(false);
            }
            else
            {
                ScoreManager.Instance.GameOver(true);
            }
            // The whole board is reset for the next round, and return skips the list check for
            // this call. Callers higher up stop once the deeper call has ended the round.
            TilesManager.Instance.ResetBoard();
            return;
        }

        bool leftGreen = false;
        bool rightGreen = false;

        // lastCheckedTiles is shared by the whole walk, so the two flags may come from different
        // tiles: if tile A holds the left flag and tile B the right and both are listed, the round
        // is won even though neither tile holds both.
        for (int i = 0; i < lastCheckedTiles.Count; i++)
        {
            if (lastCheckedTiles[i].GetComponent<GameTiles>().isFirstTileFromNeighbourGreen)
            {
                leftGreen = true;
            }

            if (lastCheckedTiles[i].GetComponent<GameTiles>().isFirstTileFromNeighbourRightGreen)
            {
                rightGreen = true;
            }
        }

        if (rightGreen && leftGreen)
        {
            Debug.Log("<color=yellow>Game Win</color>");
            if (!PhotonNetwork.isMasterClient)
            {
                ScoreManager.Instance.GameOver(true);
            }
            else
            {
                ScoreManager.Instance.GameOver(false);
            }
            TilesManager.Instance.ResetBoard();
            return;
        }
    }
    //Checking for red tiles
    public void checkNeighbourTiles(List<GameObject> lastCheckedTiles, bool connectedfromleft, bool connectedfromright)
    {
        foreach (Tile tile in neighBourTiles)
        {
            if (tile.turnedRed)
            {
                bool canContinue = true;

                for (int i = 0; i < lastCheckedTiles.Count; i++)
                {
                    if (tile.gameObject == lastCheckedTiles[i])
                    {
                        canContinue = false;
                        break;
                    }
                }
                if (canContinue)
                {
                    // These two checks only log and change no state.
                    if (connectedfromleft && isFirstTileFromNeighbourRight)
                    {
                        Debug.Log("Game Should have ended");
                    }

                    if (connectedfromright && isFirstTileFromNeighbour)
                    {
                        Debug.Log("Game Should have ended");
                    }

                    if (connectedfromleft)
                    {
                        isFirstTileFromNeighbour = true;
                    }

                    if (connectedfromright)
                    {
                        isFirstTileFromNeighbourRight = true;
                    }

                    lastCheckedTiles.Add(this.gameObject);
                    tile.gameObject.GetComponent<GameTiles>().checkNeighbourTiles(lastCheckedTiles, isFirstTileFromNeighbour, isFirstTileFromNeighbourRight);
                    if (Constants.gameisover) return;
                }
            }
        }
        // Red wins report true on the master client and false elsewhere.
        if (isFirstTileFromNeighbour && isFirstTileFromNeighbourRight)
        {
            Debug.Log("<color=red>Game Win</color>");
            if (!PhotonNetwork.isMasterClient)
            {
                ScoreManager.Instance.GameOver(false);
            }
            else
            {
                ScoreManager.Instance.GameOver(true);
            }
            TilesManager.Instance.ResetBoard();
            return;
        }

        bool leftRed = false;
        bool rightRed = false;

        // Same shared-list test as in checkNeighbourTilesGreen, here using the red flag pair.
        for (int i = 0; i < lastCheckedTiles.Count; i++)
        {
            if (lastCheckedTiles[i].GetComponent<GameTiles>().isFirstTileFromNeighbour)
            {
                leftRed = true;
            }

            if (lastCheckedTiles[i].GetComponent<GameTiles>().isFirstTileFromNeighbourRight)
            {
                rightRed = true;
            }
        }

        if (leftRed && rightRed)
        {
            Debug.Log("<color=red>Game Win</color>");
            if (!PhotonNetwork.isMasterClient)
            {
                ScoreManager.Instance.GameOver(false);
            }
            else
            {
                ScoreManager.Instance.GameOver(true);
            }
            TilesManager.Instance.ResetBoard();
            return;
        }
    }

    /// <summary>
    /// The flash length comes from turnToBlue and turnBack, not from duration or count.
    /// </summary>
    public override void lightUpTile(float duration, int count)
    {
        StartCoroutine(turnToBlue());
    }

    //populate haroof
    void populateHaroof()
    {
        // index picks matching entries in HaroofSprite and Haroofnames, so both arrays must stay
        // in step and be longer than index.
        index = GameManager._instance.getIndex();
        myHarf.harfImage = AllHarfManagerInitializer.Instance.HaroofSprite[index];
        myHarf.harf = AllHarfManagerInitializer.Instance.Haroofnames[index];
        // The new object is added after the tile's existing children; Reset and
        // populateHaroofOtherPlayer expect it at child 1, which holds only if the tile had exactly
        // one child before.
        mygameobject = new GameObject();
        mygameobject.name = "harf";
        mygameobject.AddComponent<Alphabets>().alphabetSprite = myHarf.harfImage;
        mygameobject.GetComponent<Alphabets>().alphabetName = myHarf.harf;
        mygameobject.AddComponent<SpriteRenderer>().sprite = myHarf.harfImage;
        mygameobject.GetComponent<SpriteRenderer>().sortingOrder = 2;
        mygameobject.transform.parent = this.transform;
        mygameobject.transform.localPosition = Vector3.zero;
    }

    //used to show selection to other player
    public void populateHaroofOtherPlayer(int randomindex)
    {

        Debug.Log("Fetching random harf sprite");
        // Swaps sprite and name on the existing child 1 rather than building a new one, so
        // populateHaroof must have run first; randomindex has the same range rule as index.
        myHarf.harfImage = AllHarfManagerInitializer.Instance.HaroofSprite[randomindex];
        myHarf.harf = AllHarfManagerInitializer.Instance.Haroofnames[randomindex];
        this.transform.GetChild(1).GetComponent<Alphabets>().alphabetSprite = myHarf.harfImage;
        this.transform.GetChild(1).GetComponent<Alphabets>().alphabetName = myHarf.harf;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = myHarf.harfImage;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 2;
        // Stores the new index on this tile's Tile component, so later reads of index give the
        // other player's choice.
        this.transform.GetComponent<Tile>().index = randomindex;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
