/*
 * Base for every board tile, holding the number, type, neighbour lists and the wall flags that
 * GameTiles spreads between claimed tiles. Start reads the number from the object name and makes
 * empty lists; subclasses call it first and fill neighBourTiles afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{

    public int myNumber;
    public Tiletype myType;
    public bool CanConnectToLeftRedWall = false;
    public bool CanConnectToRightRedWall = false;
    public bool CanConnectToUpperGreenWall = false;
    public bool CanConnectToLowerGreenWall = false;

    public List<Tile> neighBourTiles;
    public List<Tile> borderTiles;
    /// <summary>
    /// Starting values of the four live wall flags below; Reset in GameTiles copies each one into
    /// its match.
    /// </summary>
    public bool isFirstTileFromNeighbourGreenInitializer = false;
    public bool isFirstTileFromNeighbourRightGreenInitializer = false;
    public bool isFirstTileFromNeighbourInitializer = false;
    public bool isFirstTileFromNeighbourRightInitializer = false;
    public bool isFirstTileFromNeighbourGreen = false;
    public bool isFirstTileFromNeighbourRightGreen = false;
    /// <summary>
    /// Live wall flags: the pair without Green serves red and the Green pair serves green, each
    /// pair being a left and a right wall mark.
    /// </summary>
    public bool isFirstTileFromNeighbour = false;
    public bool isFirstTileFromNeighbourRight = false;
    public int index;

    protected Color myColor;
    protected GameObject childSprite;
    /// <summary>
    /// Claimed state; each turnToColor method in GameTiles sets one of these and clears the other.
    /// </summary>
    public bool turnedGreen = false;
    public bool turnedRed = false;


    // Use this for initialization
    protected void Start()
    {
        childSprite = transform.GetChild(0).gameObject;
        neighBourTiles = new List<Tile>();
        borderTiles = new List<Tile>();

        // The object name must be an integer such as "23", or int.Parse throws a FormatException.
        myNumber = int.Parse(gameObject.name);
    }

    public void addToNeighBourTiles(Tile tile)
    {
        neighBourTiles.Add(tile);
    }

    //separator between game tiles and side tiles.
    public void checkAndRemoveBorderTiles()
    {
        // Collects first and removes afterwards, because removing from neighBourTiles inside its
        // own foreach would throw InvalidOperationException.
        List<Tile> listTobeRemoved = new List<Tile>();
        foreach (Tile tile in neighBourTiles)
        {
            if (tile.myType == Tiletype.SIDETILE)
            {
                listTobeRemoved.Add(tile);
            }
        }

        // borderTiles is replaced, not added to, on each call.
        this.borderTiles = listTobeRemoved;

        foreach (Tile toberemoved in listTobeRemoved)
        {
            neighBourTiles.Remove(toberemoved);
        }
    }

    /// <summary>
    /// Do something when tapped
    /// </summary>
    public virtual void lightUpTile(float duration, int count)
    {
    }

    /// <summary>
    /// A tap flashes the tile; on an unclaimed game tile in "gameplay" it also chooses that letter.
    /// </summary>
    void OnMouseDown()
    {
        lightUpTile(0.4f, 1);
        // Claimed tiles and side tiles only flash.
        if (myType == Tiletype.GAMETILE && !turnedRed && !turnedGreen && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "gameplay")
        {
            QuestionManager.Instance.ShowQuestion(this);
        }
    }

    protected IEnumerator turnToBlue()
    {
        float t = 0.0f;

        // t grows by deltaTime/0.2, so the fade lasts about 0.2 seconds: at 60 frames per second
        // each step adds about 0.083, roughly twelve frames.
        while (t < 1.0f)
        {
            Color blue = myColor.hexToColor("7384FBFF");
            childSprite.GetComponent<SpriteRenderer>().color = Color.Lerp(myColor, blue, t);
            t += Time.deltaTime / 0.2f;

            yield return new WaitForEndOfFrame();
        }

        // turnBack starts only once the fade in has finished, so a full flash takes about 0.4
        // seconds.
        StartCoroutine(turnBack());
    }

    protected IEnumerator turnBack()
    {
        float t = 0.0f;

        while (t < 1.0f)
        {
            // Fades from the blue that turnToBlue reached back to myColor.
            Color blue = myColor.hexToColor("7384FBFF");
            childSprite.GetComponent<SpriteRenderer>().color = Color.Lerp(blue, myColor, t);
            t += Time.deltaTime / 0.2f;

            yield return new WaitForEndOfFrame();
        }
    }

    // Update is called once per frame
    protected void Update()
    {

    }

    public class Harf
    {
        public Sprite harfImage;
        public string harf;
    }



    public enum Tiletype
    {
        SIDETILE,
        GAMETILE
    }
}
