/*
 * Fills the end-of-match panel for two players shown as red and green. The master client is red
 * and the other client green, so names, win or lose labels and coin changes follow
 * PhotonNetwork.isMasterClient. OnEnable writes names at once and schedules fakeStart after 0.2 s
 * for the sound, message and coins. It schedules setHierarchyPositions after 1 s to reorder the
 * face images. Start converts the inspector win and lose labels with ArabicFixer before fakeStart
 * uses them.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class GameOverObject : MonoBehaviour
{
    /// <summary>
    /// Static, so the outcome must be set before fakeStart reads it, 0.2 s after the panel is
    /// enabled.
    /// </summary>
    public static bool myplayerwon;
    public Text greennameText;
    public Text rednameText;
    public Text greenPlayerstatusText;
    public Text redPlayerstatusText;
    public Image RedImageFace;
    public Image GreenImageFace;
    /// <summary>
    /// Assigned in the Inspector and converted in place by Start.
    /// </summary>
    public string WinString;
    public string LoseString;
    public Text greenCoins;
    public Text greenbetCoins;
    public Text greenRanking;
    public Text redCoins;
    public Text redbetCoins;
    public Text redRanking;
    public Text textinMiddle;

    /// <summary>
    /// Puts both face images back at the end of their sibling lists when hidden, so each showing
    /// starts from the same order before setHierarchyPositions runs again.
    /// </summary>
    void OnDisable()
    {
        RedImageFace.transform.SetAsLastSibling();
        GreenImageFace.transform.SetAsLastSibling();
    }
    void OnEnable()
    {


        // Both calls are Invokes by method name. By 0.2 s Start has already converted WinString
        // and LoseString, so fakeStart sees the converted labels.
        Invoke("setHierarchyPositions", 1f);
        Invoke("fakeStart", 0.2f);
        // Any exception from the ad call is only logged, so the name assignment below still runs.
        try
        {
            AdManager.I.GameOver();
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e);
        }
        // Own name goes to red on the master and to green elsewhere, the same colour mapping that
        // fakeStart and setHierarchyPositions use.
        if (PhotonNetwork.isMasterClient)
        {
            greennameText.text = Constants.otherplayerusername;
            rednameText.text = Constants.username;


        }
        else
        {
            greennameText.text = Constants.username;
            rednameText.text = Constants.otherplayerusername;

        }
    }
    /// <summary>
    /// Picks one of four branches from master or non-master and won or lost. Each branch sets the
    /// sound, the centre message, the status labels and the coin texts. gameMode first writes both
    /// colours, then othergameMode overwrites only the opponent's colour. For example, a master win
    /// with gameMode 2 and othergameMode 0 shows red +150 and green -50.
    /// </summary>
    void fakeStart()
    {
        // Cleared first so nothing from an earlier showing remains if a branch leaves it unset.
        textinMiddle.text = string.Empty;
        Debug.Log("yeh yah" + myplayerwon);
        if (PhotonNetwork.isMasterClient)
        {
            if (myplayerwon)
            {
                GetComponent<AudioSource>().clip = SoundManager.instance.winClip;
                GetComponent<AudioSource>().Play();
                // ArabicFixer.Fix prepares the Arabic literal for display in a Unity Text
                // component.
                textinMiddle.text = ArabicFixer.Fix("مبروك لقد فزت", true, true);
                redPlayerstatusText.text = WinString;
                greenPlayerstatusText.text = LoseString;
                if (Constants.gameMode == 0)
                {
                    greenCoins.text = "50";
                    greenbetCoins.text = "-50";
                    greenRanking.text = "-50";

                    redCoins.text = "50";
                    redbetCoins.text = "+50";
                    redRanking.text = "+50";
                }
                if (Constants.gameMode == 1)
                {
                    greenCoins.text = "100";
                    greenbetCoins.text = "-100";
                    greenRanking.text = "-100";
                    redCoins.text = "100";
                    redbetCoins.text = "+100";
                    redRanking.text = "+100";
                }
                if (Constants.gameMode == 2)
                {
                    greenCoins.text = "150";
                    greenbetCoins.text = "-150";
                    greenRanking.text = "-150";
                    redCoins.text = "150";
                    redbetCoins.text = "+150";
                    redRanking.text = "+150";
                }

                // Opponent's own stake replaces the green values written just above.
                if (Constants.othergameMode == 0)
                {
                    greenCoins.text = "50";
                    greenbetCoins.text = "-50";
                    greenRanking.text = "-50";
                }
                if (Constants.othergameMode == 1)
                {
                    greenCoins.text = "100";
                    greenbetCoins.text = "-100";
                    greenRanking.text = "-100";

                }
                if (Constants.othergameMode == 2)
                {
                    greenCoins.text = "150";
                    greenbetCoins.text = "-150";
                    greenRanking.text = "-150";
                }
            }
            else
            {
                GetComponent<AudioSource>().clip = SoundManager.instance.loseClip;
                GetComponent<AudioSource>().Play();
                textinMiddle.text = ArabicFixer.Fix("لقد خسرت", true, true);
                Debug.Log("Green Won");
                greenPlayerstatusText.text = WinString;
                redPlayerstatusText.text = LoseString;
                // Only this branch presets values before the mode checks. In the other branches a
                // mode outside 0 to 2 leaves the coin texts as they were.
                redCoins.text = "100";
                redbetCoins.text = "-100";
                redRanking.text = "-100";
                greenCoins.text = "100";
                greenbetCoins.text = "+100";
                greenRanking.text = "+100";
                if (Constants.gameMode == 0)
                {
                    greenCoins.text = "50";
                    greenbetCoins.text = "+50";
                    greenRanking.text = "+50";

                    redCoins.text = "50";
                    redbetCoins.text = "-50";
                    redRanking.text = "-50";

                }
                if (Constants.gameMode == 1)
                {
                    greenCoins.text = "100";
                    greenbetCoins.text = "+100";
                    greenRanking.text = "+100";
                    redCoins.text = "100";
                    redbetCoins.text = "-100";
                    redRanking.text = "-100";

                }
                if (Constants.gameMode == 2)
                {
                    greenCoins.text = "150";
                    greenbetCoins.text = "+150";
                    greenRanking.text = "+150";
                    redCoins.text = "150";
                    redbetCoins.text = "-150";
                    redRanking.text = "-150";
                }

                // The opponent is green here, so its own mode overwrites the green values.
                if (Constants.othergameMode == 0)
                {
                    greenCoins.text = "50";
                    greenbetCoins.text = "+50";
                    greenRanking.text = "+50";
                }
                if (Constants.othergameMode == 1)
                {
                    greenCoins.text = "100";
                    greenbetCoins.text = "+100";
                    greenRanking.text = "+100";

                }
                if (Constants.othergameMode == 2)
                {
                    greenCoins.text = "150";
                    greenbetCoins.text = "+150";
                    greenRanking.text = "+150";
                }


            }
        }
        else
        {
            // On the non-master client the local player is green, so these outcomes mirror the
            // master branch with the colours swapped.
            if (myplayerwon)
            {
                textinMiddle.text = ArabicFixer.Fix("مبروك لقد فزت", true, true);
                GetComponent<AudioSource>().clip = SoundManager.instance.winClip;
                GetComponent<AudioSource>().Play();
                greenPlayerstatusText.text = WinString;
                redPlayerstatusText.text = LoseString;
                if (Constants.gameMode == 0)
                {
                    redCoins.text = "50";
                    redbetCoins.text = "-50";
                    redRanking.text = "-50";

                    greenCoins.text = "50";
                    greenbetCoins.text = "+50";
                    greenRanking.text = "+50";
                }
                if (Constants.gameMode == 1)
                {
                    redCoins.text = "100";
                    redbetCoins.text = "-100";
                    redRanking.text = "-100";
                    greenCoins.text = "100";
                    greenbetCoins.text = "+100";
                    greenRanking.text = "+100";
                }
                if (Constants.gameMode == 2)
                {
                    redCoins.text = "150";
                    redbetCoins.text = "-150";
                    redRanking.text = "-150";
                    greenCoins.text = "150";
                    greenbetCoins.text = "+150";
                    greenRanking.text = "+150";
                }
                // Opponent is red on this client, so othergameMode rewrites the red texts.
                if (Constants.othergameMode == 0)
                {
                    redCoins.text = "50";
                    redbetCoins.text = "-50";
                    redRanking.text = "-50";
                }
                if (Constants.othergameMode == 1)
                {
                    redCoins.text = "100";
                    redbetCoins.text = "-100";
                    redRanking.text = "-100";

                }
                if (Constants.othergameMode == 2)
                {
                    redCoins.text = "150";
                    redbetCoins.text = "-150";
                    redRanking.text = "-150";
                }


            }
            else
            {
                // Local loss on the non-master means red, the master, is shown as the winner.
                textinMiddle.text = ArabicFixer.Fix("لقد خسرت", true, true);
                GetComponent<AudioSource>().clip = SoundManager.instance.loseClip;
                GetComponent<AudioSource>().Play();
                redPlayerstatusText.text = WinString;
                greenPlayerstatusText.text = LoseString;
                if (Constants.gameMode == 0)
                {
                    redCoins.text = "50";
                    redbetCoins.text = "+50";
                    redRanking.text = "+50";

                    greenCoins.text = "50";
                    greenbetCoins.text = "-50";
                    greenRanking.text = "-50";

                }
                if (Constants.gameMode == 1)
                {
                    redCoins.text = "100";
                    redbetCoins.text = "+100";
                    redRanking.text = "+100";
                    greenCoins.text = "100";
                    greenbetCoins.text = "-100";
                    greenRanking.text = "-100";

                }
                if (Constants.gameMode == 2)
                {
                    redCoins.text = "150";
                    redbetCoins.text = "+150";
                    redRanking.text = "+150";
                    greenCoins.text = "150";
                    greenbetCoins.text = "-150";
                    greenRanking.text = "-150";
                }
                // Red is the opponent here, so its own mode decides the red gains shown.
                if (Constants.othergameMode == 0)
                {
                    redCoins.text = "50";
                    redbetCoins.text = "+50";
                    redRanking.text = "+50";
                }
                if (Constants.othergameMode == 1)
                {
                    redCoins.text = "100";
                    redbetCoins.text = "+100";
                    redRanking.text = "+100";

                }
                if (Constants.othergameMode == 2)
                {
                    redCoins.text = "150";
                    redbetCoins.text = "+150";
                    redRanking.text = "+150";
                }
            }
        }

    }
    /// <summary>
    /// Sets each face image's sibling position by gender: last sibling, which Unity UI draws on
    /// top, when a girl was selected, and first otherwise. Own choice is applied to red on the
    /// master and to green elsewhere.
    /// </summary>
    void setHierarchyPositions()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (Constants.girlSelected)
                RedImageFace.transform.SetAsLastSibling();
            else
                RedImageFace.transform.SetAsFirstSibling();
            if (Constants.girlSelectedByOtherPlayer)
                GreenImageFace.transform.SetAsLastSibling();
            else
                GreenImageFace.transform.SetAsFirstSibling();
        }
        else
        {
            if (Constants.girlSelected)
                GreenImageFace.transform.SetAsLastSibling();
            else
                GreenImageFace.transform.SetAsFirstSibling();
            if (Constants.girlSelectedByOtherPlayer)
                RedImageFace.transform.SetAsLastSibling();
            else
                RedImageFace.transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// Start runs once per component, so the labels are converted only once even if the panel is
    /// enabled again.
    /// </summary>
    void Start()
    {
        WinString = ArabicFixer.Fix(WinString, true, true);
        LoseString = ArabicFixer.Fix(LoseString, true, true);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
