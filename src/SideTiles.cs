/*
 * Sets up a wall tile on the board edge: it marks certain numbers as wall starts, colours itself
 * by mySideType, registers with the TilesManager, and flashes blue when tapped.
 */
using UnityEngine;

public class SideTiles : Tile
{

    public SideType mySideType;

    // Use this for initialization
    new void Start()
    {
        base.Start();

        myType = Tiletype.SIDETILE;
        // myType was set to SIDETILE just above, so the digit-5 halves never hold and only a 1 in
        // the tens or units digit sets the flag: 13 and 31 do, 55 does not.
        if ((myNumber / 10 == 1) || (((myNumber / 10 == 5) && myType != Tiletype.SIDETILE)))
        {
            this.isFirstTileFromNeighbour = true;
        }

        if ((myNumber % 10 == 1) || ((myNumber % 10 == 5) && myType != Tiletype.SIDETILE))
        {
            this.isFirstTileFromNeighbour = true;
        }

        myColor = new Color(0f, 0f, 0f, 0f);
        // Any value other than GREEN gets the red colour.
        if (mySideType == SideType.GREEN)
            myColor = myColor.hexToColor("#70d56b");
        else
            myColor = myColor.hexToColor("#d16666");

        childSprite.GetComponent<SpriteRenderer>().color = myColor;

        GameManager._instance.gameObject.transform.GetChild(0).GetComponent<TilesManager>().giveMeYourTile(this.gameObject);
    }

    /// <summary>
    /// Do something when tapped
    /// </summary>
    public override void lightUpTile(float duration, int count)
    {
        StartCoroutine(turnToBlue());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public enum SideType
    {
        RED,
        GREEN
    }
}
