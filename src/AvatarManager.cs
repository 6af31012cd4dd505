/*
 * Holds the local player's and the opponent's avatar choices as indexes into myallCharacterArray
 * (an avatar set, then face, cap, hair and suit sprites) and paints them onto UI Images. During
 * selection the update methods swap sprites and record indexes in the static OnlineDetatils
 * fields. On each scene change the manager finds its Image targets again by tag and redraws both
 * players, tinting them black when the Constants flags ask for it. Only the first instance
 * survives, and it persists across loads unless it was created in the Avatar Selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AvatarManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake, and later copies destroy themselves. updateCharacter sends its cap,
    /// hair and suit calls through this field.
    /// </summary>
    public static AvatarManager _instance;


    /// <summary>
    /// Local player's Image targets. The update methods write every sprite to both the plain image
    /// and its Girl counterpart, so the two presentations stay in step.
    /// </summary>
    [System.Serializable]
    public class UiOfCharacter {
        public Image Character;
        public Image Cap;
        public Image Hair;
        public Image Suit;
        public Image GirlCharacter;
        public Image GirlCap;
        public Image GirlHair;
        public Image GirlSuit;
    }
    [System.Serializable]
    public class UiOfOtherCharacter
    {
        public Image Character;
        public Image Cap;
        public Image Hair;
        public Image Suit;
    }
    public UiOfCharacter myUIofCharacter;
    public UiOfOtherCharacter OtherUIofCharacter;
    /// <summary>
    /// One entry per avatar set. Everywhere in this class the first index picks the set and the
    /// second picks a sprite inside one of its part arrays.
    /// </summary>
    [System.Serializable]
    public class AllCharacterArray {

        public Sprite[] Character;
        public Sprite[] Cap;
        public Sprite[] Hair;
        public Sprite[] Suit;
    }
    public AllCharacterArray[] myallCharacterArray;
    /// <summary>
    /// Index of the local player's avatar set in myallCharacterArray, written by updateCharacter.
    /// </summary>
    public static int currentAvatar;
    public static bool girlselected;
    //1st Avatar Index are saved in this 
    public static class OnlineDetatils {
        public static int Characterindex;
        public static int Capindex;
        public static int Hairindex =-1;
        public static int Suitindex;
        //2nd Avatar Index are saves in this
        public static int OthercurrentAvatar;
        public static int OtherCharacterindex;
        public static int OtherCapindex;
        public static int OtherHairindex =-1;
        public static int OtherSuitindex;
    }
    /// <summary>
    /// An instance created in Avatar Selection is never marked DontDestroyOnLoad, so it is unloaded
    /// together with that scene.
    /// </summary>
    private void Awake()
    {

        if (_instance == null)
            _instance = this;
        else if (_instance != this)
            Destroy(gameObject);
    
        // Subscribed even when this object is destroyed as a duplicate; OnDestroy unsubscribes.
        SceneManager.activeSceneChanged += SceneChanged;
        if(SceneManager.GetActiveScene().name != "Avatar Selection")
            DontDestroyOnLoad(gameObject);
    }
    void OnDestroy()
    {
        SceneManager.activeSceneChanged -= SceneChanged;
    }
    /// <summary>
    /// Image references are found again by tag because the old ones belonged to the previous scene.
    /// Every scene except Avatar Selection needs objects tagged face and suit, and Lobby and
    /// gameplay also need otherface, othercap and othersuit. The local avatar is redrawn in every
    /// scene but Avatar Selection. Only gameplay redraws the opponent's sprites from the stored
    /// indexes.
    /// </summary>
    void SceneChanged(Scene previousScene, Scene newScene)
    {
        if (newScene.name != "Avatar Selection")
        {
            myUIofCharacter.Character = GameObject.FindWithTag("face").GetComponent<Image>();
            myUIofCharacter.Cap = GameObject.FindWithTag("face").GetComponent<Image>();
            myUIofCharacter.Suit = GameObject.FindWithTag("suit").GetComponent<Image>();
            Debug.Log(Constants.turnedblack);
            if (Constants.turnedblack)
            {
                myUIofCharacter.Character.color = Color.black;
                myUIofCharacter.Cap.color = Color.black;
                myUIofCharacter.Suit.color = Color.black;

            }
            UpdatePlayer1Avatar();
        }
        if (newScene.name == "Lobby" || newScene.name == "gameplay")
        {

            OtherUIofCharacter.Character = GameObject.FindWithTag("otherface").GetComponent<Image>();
            OtherUIofCharacter.Cap = GameObject.FindWithTag("othercap").GetComponent<Image>();
            OtherUIofCharacter.Suit = GameObject.FindWithTag("othersuit").GetComponent<Image>();
            // The else branch sets white explicitly, so the opponent shows untinted whenever the
            // flag is off.
            if (Constants.otherturnedblack)
            {
                OtherUIofCharacter.Character.color = Color.black;
                OtherUIofCharacter.Cap.color = Color.black;
                OtherUIofCharacter.Suit.color = Color.black;

            }
            else
            {
                OtherUIofCharacter.Character.color = Color.white;
                OtherUIofCharacter.Cap.color = Color.white;
                OtherUIofCharacter.Suit.color = Color.white;

            }
        }
        if (newScene.name == "gameplay")
        {
            UpdatePlayer2AvatarLocally();
        }
    
    }
    // Use this for initialization
    void Start()
    {
        Debug.Log(OtherUIofCharacter);
        // Tints all eight local images black at start, so every serialized Image slot must be
        // assigned in the Inspector.
        for (int i = 0; i < 6; i++)
        {
            myUIofCharacter.Character.color = Color.black;
            myUIofCharacter.Cap.color = Color.black;
            myUIofCharacter.Hair.color = Color.black;
            myUIofCharacter.Suit.color = Color.black;
            myUIofCharacter.GirlCharacter.color = Color.black;
            myUIofCharacter.GirlCap.color = Color.black;
            myUIofCharacter.GirlHair.color = Color.black;
            myUIofCharacter.GirlSuit.color = Color.black;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Sets the face sprite, then, only inside Avatar Selection, reapplies the stored cap, hair and
    /// suit from the new set. A playerindex of 4 or more is reduced by 4; for example 6 becomes set
    /// 2.
    /// </summary>
    public void updateCharacter(int playerindex, int index) {
       
      if(playerindex >= 4)
        {
            playerindex = playerindex - 4;
        }
        myUIofCharacter.Character.sprite = myallCharacterArray[playerindex].Character[index];
        myUIofCharacter.GirlCharacter.sprite = myallCharacterArray[playerindex].Character[index];
        OnlineDetatils.Characterindex = index;
        currentAvatar = playerindex;
        if (SceneManager.GetActiveScene().name == "Avatar Selection")
        {
            //Girl Handling
            if (girlselected)
            {
                // Girl parts use indexes 4 and up. Capindex % 4 + 4 maps both 1 and 5 to 5, so a
                // stored index lands in the girl range whichever range it came from. Hair is
                // mapped the same way.
                if (OnlineDetatils.Capindex >= 0)
                {

                    _instance.updateCap(currentAvatar, OnlineDetatils.Capindex % 4 + 4);
                }
                if (OnlineDetatils.Hairindex >= 0)
                {
                    _instance.updateHair(currentAvatar, OnlineDetatils.Hairindex % 4 + 4);
                }
                if (OnlineDetatils.Suitindex >= 0)
                {
                    // Suit gets +4 without the modulo. updateSuit subtracts 4 again for 8 or more,
                    // so a stored 5 becomes 9 and then 5.
                    _instance.updateSuit(currentAvatar, OnlineDetatils.Suitindex + 4);
                }
            }
            //Boy Handling
            else
            {
                // Stored indexes pass through unchanged here, so an index already in the girl
                // range stays there.
                if (OnlineDetatils.Capindex >= 0)
                {

                    _instance.updateCap(currentAvatar, OnlineDetatils.Capindex);
                }
                if (OnlineDetatils.Hairindex >= 0)
                {
                    _instance.updateHair(currentAvatar, OnlineDetatils.Hairindex);
                }
                if (OnlineDetatils.Suitindex >= 0)
                {
                    _instance.updateSuit(currentAvatar, OnlineDetatils.Suitindex);
                }
            }
        }
           
    }
    /// <summary>
    /// Writes the same cap sprite to the boy and girl images and records the index. The index must
    /// exist in the Cap array of that set.
    /// </summary>
    public void updateCap(int playerindex, int index) {

        myUIofCharacter.Cap.sprite = myallCharacterArray[playerindex].Cap[index];
        myUIofCharacter.GirlCap.sprite = myallCharacterArray[playerindex].Cap[index];
        OnlineDetatils.Capindex = index;
    }
    /// <summary>
    /// Works like updateCap for hair. The recorded index is what updateCharacter and
    /// UpdatePlayer1Avatar reuse.
    /// </summary>
    public void updateHair(int playerindex, int index)
    {

        Debug.Log(playerindex + " " + index);
        myUIofCharacter.Hair.sprite = myallCharacterArray[playerindex].Hair[index];
        myUIofCharacter.GirlHair.sprite = myallCharacterArray[playerindex].Hair[index];
        OnlineDetatils.Hairindex = index;
    }
    /// <summary>
    /// Indexes of 8 or more are shifted down by 4 before lookup and storage, so 9 becomes 5.
    /// Smaller indexes are used as given.
    /// </summary>
    public void updateSuit(int playerindex, int index) {
        //Girl Handling
        if (index >= 8)
        {
            index = index - 4;
        }
        myUIofCharacter.Suit.sprite = myallCharacterArray[playerindex].Suit[index];
        myUIofCharacter.GirlSuit.sprite = myallCharacterArray[playerindex].Suit[index];
        OnlineDetatils.Suitindex = index;
    }
    /// <summary>
    /// Redraws the local player from the stored indexes. The face sprite is set first, then the cap
    /// and hair sprites replace it on the same Character image when their index is not -1.
    /// Suitindex is used without a check, so it must be valid for the current set.
    /// </summary>
    public void UpdatePlayer1Avatar() {
        if (myUIofCharacter != null) {
            myUIofCharacter.Character.sprite = myallCharacterArray[currentAvatar].Character[OnlineDetatils.Characterindex];
        }
        if (OnlineDetatils.Capindex != -1) {
            myUIofCharacter.Character.sprite = myallCharacterArray[currentAvatar].Cap[OnlineDetatils.Capindex];
        }
        if (OnlineDetatils.Hairindex != -1)
        {
            myUIofCharacter.Character.sprite = myallCharacterArray[currentAvatar].Hair[OnlineDetatils.Hairindex];
        }
        myUIofCharacter.Suit.sprite = myallCharacterArray[currentAvatar].Suit[OnlineDetatils.Suitindex];
        if (Constants.turnedblack)
        {
            // Applies the black tint after the sprites are set. Outside selection only some local
            // images are rebound.
            turnblack();
        }
    }
    /// <summary>
    /// Saves the opponent's indexes, received as arguments, into OnlineDetatils so the Locally
    /// methods can redraw them later. It then draws them in the same face, cap, hair order on one
    /// image. The currentAvatar parameter hides the static field of the same name, so the local set
    /// is left unchanged.
    /// </summary>
    public void UpdatePlayer2Avatar(int faceindex, int capindex,int suitindex,int hairindex, int currentAvatar) {

        // Enables both images before drawing, so they show even if they start disabled in the
        // scene.
        OtherUIofCharacter.Character.enabled = true;
        OtherUIofCharacter.Suit.enabled = true;
        OnlineDetatils.OtherCharacterindex = faceindex;
        OnlineDetatils.OtherCapindex= capindex;
        OnlineDetatils.OtherHairindex = hairindex;
        OnlineDetatils.OtherSuitindex = suitindex;
        OnlineDetatils.OthercurrentAvatar = currentAvatar;
        //Sprite variables of player2

        OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Character[OnlineDetatils.OtherCharacterindex];
        if (OnlineDetatils.OtherCapindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Cap[OnlineDetatils.OtherCapindex];
        }
        if (OnlineDetatils.OtherHairindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Hair[OnlineDetatils.OtherHairindex];
        }
        OtherUIofCharacter.Suit.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Suit[OnlineDetatils.OtherSuitindex];
        if (Constants.otherturnedblack)
        {
            OtherUIofCharacter.Character.color = Color.black;
            OtherUIofCharacter.Suit.color = Color.black;
        }
        else
        {
            OtherUIofCharacter.Character.color = Color.white;
            OtherUIofCharacter.Suit.color = Color.white;
        }
    }
    /// <summary>
    /// Draws the opponent like UpdatePlayer2Avatar but only from indexes already stored.
    /// SceneChanged calls it when gameplay loads.
    /// </summary>
    public void UpdatePlayer2AvatarLocally()
    {
        OtherUIofCharacter.Character.enabled = true;
        OtherUIofCharacter.Suit.enabled = true;
        //Sprite variables of player2

        OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Character[OnlineDetatils.OtherCharacterindex];
        if (OnlineDetatils.OtherCapindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Cap[OnlineDetatils.OtherCapindex];
        }
        if (OnlineDetatils.OtherHairindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Hair[OnlineDetatils.OtherHairindex];
        }
        OtherUIofCharacter.Suit.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Suit[OnlineDetatils.OtherSuitindex];
        if (Constants.otherturnedblack)
        {
            OtherUIofCharacter.Character.color = Color.black;
            OtherUIofCharacter.Suit.color = Color.black;
        }
        else
        {
            OtherUIofCharacter.Character.color = Color.white;
            OtherUIofCharacter.Suit.color = Color.white;
        }
    }
    /// <summary>
    /// Returns all eight local images to an untinted white.
    /// </summary>
    void turnwhite()
    {
        myUIofCharacter.Character.color = Color.white;
        myUIofCharacter.Cap.color = Color.white;
        myUIofCharacter.Hair.color = Color.white;
        myUIofCharacter.Suit.color = Color.white;
        myUIofCharacter.GirlCharacter.color = Color.white;
        myUIofCharacter.GirlCap.color = Color.white;
        myUIofCharacter.GirlHair.color = Color.white;
        myUIofCharacter.GirlSuit.color = Color.white;
    }
    /// <summary>
    /// Outside Avatar Selection only the face, cap and suit images are found again, so the hair and
    /// girl images may belong to a scene that is gone; those are skipped.
    /// </summary>
    void turnblack()
    {
        myUIofCharacter.Character.color = Color.black;
        myUIofCharacter.Cap.color = Color.black;
        if (myUIofCharacter.Hair != null) myUIofCharacter.Hair.color = Color.black;
        myUIofCharacter.Suit.color = Color.black;
        if (myUIofCharacter.GirlCharacter != null) myUIofCharacter.GirlCharacter.color = Color.black;
        if (myUIofCharacter.GirlCap != null) myUIofCharacter.GirlCap.color = Color.black;
        if (myUIofCharacter.GirlHair != null) myUIofCharacter.GirlHair.color = Color.black;
        if (myUIofCharacter.GirlSuit != null) myUIofCharacter.GirlSuit.color = Color.black;
    }
    /// <summary>
    /// Rebinds both players' images to children of the red and green avatar objects; the master
    /// client is red and the other client green. Child 2 feeds Character and child 1 feeds Suit, so
    /// the child order of those objects must stay fixed. The call at the end redraws the local
    /// player onto the newly bound images.
    /// </summary>
    public void UpdatePlayer2WinAvatarLocally()
    {

        GameObject R = GameObject.FindGameObjectWithTag("redAvatar");
        GameObject G = GameObject.FindGameObjectWithTag("greenAvatar");
        if (PhotonNetwork.isMasterClient)
        {
            myUIofCharacter.Character = R.transform.GetChild(2).GetComponent<Image>();
            myUIofCharacter.Suit = R.transform.GetChild(1).GetComponent<Image>();
            OtherUIofCharacter.Character = G.transform.GetChild(2).GetComponent<Image>();
            OtherUIofCharacter.Suit = G.transform.GetChild(1).GetComponent<Image>();

        }
        else
        {
            myUIofCharacter.Character = G.transform.GetChild(2).GetComponent<Image>();
            myUIofCharacter.Suit = G.transform.GetChild(1).GetComponent<Image>();
            OtherUIofCharacter.Character = R.transform.GetChild(2).GetComponent<Image>();
            OtherUIofCharacter.Suit = R.transform.GetChild(1).GetComponent<Image>();
        }
        // This redraw only darkens; it has no branch that sets white.
        if (Constants.otherturnedblack)
        {
            OtherUIofCharacter.Character.color = Color.black;
            OtherUIofCharacter.Suit.color = Color.black;
        }
        Debug.Log(OtherUIofCharacter);
        OtherUIofCharacter.Character.enabled = true;
        OtherUIofCharacter.Suit.enabled = true;
        OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Character[OnlineDetatils.OtherCharacterindex];
        if (OnlineDetatils.OtherCapindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Cap[OnlineDetatils.OtherCapindex];
        }
        if (OnlineDetatils.OtherHairindex != -1)
        {
            OtherUIofCharacter.Character.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Hair[OnlineDetatils.OtherHairindex];
        }
        OtherUIofCharacter.Suit.sprite = myallCharacterArray[OnlineDetatils.OthercurrentAvatar].Suit[OnlineDetatils.OtherSuitindex];
        UpdatePlayer1Avatar();
    }

}
