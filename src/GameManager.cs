/*
 * Keeps a single instance alive across scene loads, signs in to the social platform, hands out
 * indices 0–29 from a shuffled pool and starts a match. StartPlayScreen charges the stake for
 * Constants.gameMode before Photon loads the gameplay scene. If the stake cannot be paid, it
 * disconnects and returns to the main menu instead. Each active-scene change refills the index
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static bool playservicesAuthenticated;
    public static GameManager _instance;
    public static bool alreadypopulated = false;
    public bool isInMainMenu;
    public bool isInGame;
    public static bool mute;
    public Image soundImage;
    public Sprite muteSoundSprite,OnSoundSprite;
    public static bool aimode;
    private Transform Tilesparent;
    private float currentyPos;
    public List<int> randomint = new List<int>();
    private static System.Action<bool> tq;
    void OnEnable()
    {
        // Only success sets the flag; a failed sign-in leaves it as it was.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                playservicesAuthenticated = true;
            }
        });

        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += SceneChanged;
    }
    void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= SceneChanged;
    }
    void SceneChanged(Scene previousScene,Scene newScene)
    {
        // Refilling on each scene change means every scene starts with all 30 indices available.
        randomint.RemoveRange(0, randomint.Count);
        for (int i = 0; i < 30; i++)
        {
            randomint.Add(i);
        }
        randomint.Shuffle();
    }
    public void hideAd()
    {
        AdManager.I.HideBanner();
    }
    public void showAd()
    {
        AdManager.I.ShowBanner();
    }
    void Awake()
    {
        randomint.RemoveRange(0, randomint.Count);
        for (int i = 0; i < 30; i++)
        {
            randomint.Add(i);
        }
        randomint.Shuffle();
        // The first instance becomes _instance, and any later one destroys its own game object.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        // With Photon's scene sync on, clients follow the master client when it calls
        // PhotonNetwork.LoadLevel.
        PhotonNetwork.automaticallySyncScene = true;
        Application.targetFrameRate = 60;
    }
    public int getIndex()
    {
        // Takes the last element of the shuffled list, so no index repeats until the next refill.
        // After 30 calls without a scene change the list is empty, the index becomes -1 and the
        // lookup throws.
        int index = randomint[randomint.Count - 1];
        randomint.RemoveAt(randomint.Count - 1);
        return index;
    }

    void Start()
    {
        isInMainMenu = true;
        Tilesparent = transform.GetChild(0);
        currentyPos = Tilesparent.position.y;
    }

    public void playScreenAnimation()
    {
        isInGame = true;
        isInMainMenu = false;
        AnimateTilesToPlayScreen();
    }
    void disconnectandreturn()
    {
        Debug.Log("lion");
        // Disconnecting before loading mainmenu leaves the Photon room when the stake cannot be
        // paid.
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("mainmenu");
    }
    public void StartPlayScreen()
    {
        isInGame = true;
        isInMainMenu = false;
        AnimateTilesToPlayScreen();
        // Stake per mode: mode 0 costs 50 coins, mode 1 costs 100 and mode 2 costs 150; any other
        // mode is free. The tiles start animating before this check runs, and only Constants.coins
        // is lowered here.
        if (Constants.gameMode == 0)
        {
            if (Constants.coins >= 50)
            {
                Constants.coins -= 50;
                // Rating drops by the stake while it is above minus the stake; otherwise it resets
                // to 0. With a stake of 50, a rating of 30 becomes -20 and a rating of -60 becomes
                // 0.
                if (Constants.rating > -50f)
                    Constants.rating -= 50;
                else
                    Constants.rating = 0;
            }
            else
            {
                disconnectandreturn();
                return;
            }
        }
        else if (Constants.gameMode == 1)
        {
            if (Constants.coins >= 100)
            {
                Constants.coins -= 100;
                if (Constants.rating > -100f)
                    Constants.rating -= 100;
                else
                    Constants.rating = 0;
            }
            else
            {
                disconnectandreturn();
                return;
            }
        }
        else if (Constants.gameMode == 2)
        {
            if (Constants.coins >= 150)
            {
                Constants.coins -= 150;
                if (Constants.rating > -150f)
                    Constants.rating -= 150;
                else
                    Constants.rating = 0;
            }
            else
            {
                disconnectandreturn();
                return;
            }
        }
        
        // Reached only when the stake was paid or the mode has no stake.
        PhotonNetwork.LoadLevel("gameplay"); // Call Photon to load next scene
    }
    public void StartLobby()
    {
        isInMainMenu = false;
        SceneManager.LoadScene("Lobby");
    }

    void AnimateTilesToPlayScreen()
    {
        StartCoroutine(AnimateTilesUp());
    }

    IEnumerator AnimateTilesUp()
    {
        float yPos = 2.05f;
        Transform childTr = gameObject.transform.GetChild(0);
        // Moves the first child up 0.1 per frame until it passes y 2.05; starting from y 0, that
        // takes about 21 frames.
        while (childTr.transform.position.y <= yPos)
        {
            childTr.transform.position += new Vector3(0, 0.1f, 0);
            yield return new WaitForEndOfFrame();
        }
    }

    public void changeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    void Update()
    {

    }
}
