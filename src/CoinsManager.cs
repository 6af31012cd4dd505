/*
 * Keeps every UI Text tagged "coins" showing the player's coin count, and writes the coin balance
 * and purchase flags to PlayerPrefs. The labels are looked up by tag again on each refresh: at
 * start, on every active-scene change and after addCoins. Because of this, labels in a newly
 * loaded scene are picked up. PlayerPrefs key "coins" holds the stored balance, and addCoins keeps
 * Constants.coins in step with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsManager : MonoBehaviour {


    public GameObject[] coinsObjects;
    void OnEnable()
    {
               // tells system to update coins when scene changed
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += SceneChanged;
    }
    private void OnDisable()
    {
        // Removing the handler stops a disabled or destroyed manager from being called on later
        // scene changes.
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= SceneChanged;
    }
    private void SceneChanged(UnityEngine.SceneManagement.Scene previousScene,UnityEngine.SceneManagement.Scene newScene)
    {
        coinsObjects = GameObject.FindGameObjectsWithTag("coins");
        for (int i = 0; i < coinsObjects.Length; i++)
        {
            coinsObjects[i].GetComponent<Text>().text = PlayerPrefs.GetInt("coins") + "";
            coinsObjects[i].GetComponent<Text>().text = PlayerPrefs.GetInt("coins") + "";
        }
    }
    public void updateCoins()
    {
        coinsObjects = GameObject.FindGameObjectsWithTag("coins");
        for (int i = 0; i < coinsObjects.Length; i++)
        {
            coinsObjects[i].GetComponent<Text>().text = PlayerPrefs.GetInt("coins") + "";
            // This second write wins, so the labels show Constants.coins rather than the stored
            // value.
            coinsObjects[i].GetComponent<Text>().text = Constants.coins + "";
        }
    }
    void Start()
    {
        coinsObjects = GameObject.FindGameObjectsWithTag("coins");
        for (int i = 0; i < coinsObjects.Length; i++)
        {
            coinsObjects[i].GetComponent<Text>().text = PlayerPrefs.GetInt("coins") + "";
            coinsObjects[i].GetComponent<Text>().text = Constants.coins + "";
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void addCoins(int coins)
    {
        // A negative amount lowers the stored balance. For example, 120 stored plus 30 gives 150,
        // which is copied to Constants.coins and to every label.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coins);
        Constants.coins = PlayerPrefs.GetInt("coins");
        Debug.Log("Whattt");
        coinsObjects = GameObject.FindGameObjectsWithTag("coins");
        for (int i = 0; i < coinsObjects.Length; i++)
        {
            coinsObjects[i].GetComponent<Text>().text = PlayerPrefs.GetInt("coins") + "";

        }
    }
    public void doubleCoins()
    {
        PlayerPrefs.SetInt("doublecoins", 1);
    }
    public void doublePoints()
    {
        PlayerPrefs.SetInt("doublepoints", 1);
    }
    public void removeAds()
    {
        PlayerPrefs.SetInt("noads", 1);
    }
}
