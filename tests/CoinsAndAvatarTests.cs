using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoinsAndAvatarTests : GameTest
{
    [Fact]
    public void CoinsLabelsAddCoinsAndPurchaseFlags()
    {
        // Stored balance 70 and in-memory 40 differ on purpose: the label shows 40, and
        // addCoins(30) adds to the stored 70, giving 100 in both PlayerPrefs and Constants.coins.
        PlayerPrefs.SetInt("coins", 70);
        Constants.coins = 40;
        ToMainMenu();
        Text label = GameObject.FindWithTag("coins").GetComponent<Text>();
        Assert.Equal("40", label.text);
        CoinsManager coins = Object.FindObjectOfType<CoinsManager>();
        coins.addCoins(30);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(100, Constants.coins);
        Assert.Equal("100", label.text);
        // updateCoins redraws from Constants.coins alone, so the label shows 60 while PlayerPrefs
        // still holds 100.
        Constants.coins = 60;
        coins.updateCoins();
        Assert.Equal("60", label.text);

        // A manager kept across scenes shows the stored balance on the next scene's labels.
        Object.DontDestroyOnLoad(coins);
        // The shop scene builds only one tagged Text; the expected 100 is the PlayerPrefs value,
        // not the 60 left in Constants.coins.
        Host.scenes["shop"] = () => new GameObject("label") { tag = "coins" }.AddComponent<Text>();
        SceneManager.LoadScene("shop");
        Host.Frame();
        Assert.Equal("100", GameObject.FindWithTag("coins").GetComponent<Text>().text);

        coins.doubleCoins();
        coins.doublePoints();
        coins.removeAds();
        // Each purchase is expected to store the flag 1 under its key.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "doublecoins", "doublepoints", "noads" }.Select(PlayerPrefs.GetInt));
    }

    /// <summary>
    /// Twelve sprites per part, so girl indices shifted by four (up to 11) still fall inside the
    /// arrays.
    /// </summary>
    static Sprite[] Sprites() => Enumerable.Range(0, 12).Select(_ => new Sprite()).ToArray();

    /// <summary>
    /// The object's name equals its tag; children are added in creation order, which the GetChild
    /// indices in the win-avatar test depend on.
    /// </summary>
    static Image Tagged(string tag, Transform parent = null)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.transform.parent = parent;
        return go.AddComponent<Image>();
    }

    static AvatarManager Avatars()
    {
        AvatarManager avatars = new GameObject("AvatarManager").AddComponent<AvatarManager>();
        avatars.myallCharacterArray = Enumerable.Range(0, 4).Select(_ => new AvatarManager.AllCharacterArray
            { Character = Sprites(), Cap = Sprites(), Hair = Sprites(), Suit = Sprites() }).ToArray();
        // Every public field of the UI classes gets its own Image tagged "my" or "other" plus the
        // field name.
        foreach (var field in typeof(AvatarManager.UiOfCharacter).GetFields())
            field.SetValue(avatars.myUIofCharacter, Tagged("my" + field.Name));
        foreach (var field in typeof(AvatarManager.UiOfOtherCharacter).GetFields())
            field.SetValue(avatars.OtherUIofCharacter, Tagged("other" + field.Name));
        Host.Frame();
        return avatars;
    }

    [Fact]
    public void UpdateCharacterFoldsTheIndexAndAppliesTheGirlOffsets()
    {
        SceneManager.LoadScene("Avatar Selection");
        Host.Frame();
        AvatarManager avatars = Avatars();
        AvatarManager.girlselected = true;
        AvatarManager.OnlineDetatils.Capindex = 1;
        AvatarManager.OnlineDetatils.Hairindex = -1;
        AvatarManager.OnlineDetatils.Suitindex = 2;
        // With four characters, 6 is expected to fold to 2. Cap index 1 and suit index 2 come back
        // as Cap[5] and Suit[6], four higher for a girl, and hair -1 leaves the Hair Image without
        // a sprite.
        avatars.updateCharacter(6, 3);
        var parts = avatars.myallCharacterArray[2];
        Assert.Equal(2, AvatarManager.currentAvatar);
        Assert.Same(parts.Character[3], avatars.myUIofCharacter.GirlCharacter.sprite);
        Assert.Same(parts.Cap[5], avatars.myUIofCharacter.Cap.sprite);
        Assert.Same(parts.Suit[6], avatars.myUIofCharacter.GirlSuit.sprite);
        Assert.Null(avatars.myUIofCharacter.Hair.sprite);

        // The stored girl indices already hold the offset, so changing the character again keeps them.
        AvatarManager.OnlineDetatils.Hairindex = 2;
        // Two calls in a row check that the offset is not added again: the cap stays at Cap[5] and
        // hair 2 becomes Hair[6].
        avatars.updateCharacter(2, 3);
        avatars.updateCharacter(2, 3);
        Assert.Same(parts.Cap[5], avatars.myUIofCharacter.GirlCap.sprite);
        Assert.Same(parts.Hair[6], avatars.myUIofCharacter.GirlHair.sprite);

        // Suit 9 on character 1 is expected to give Suit[5] and to store 5 as the suit index.
        avatars.updateSuit(1, 9);
        Assert.Same(avatars.myallCharacterArray[1].Suit[5], avatars.myUIofCharacter.Suit.sprite);
        Assert.Equal(5, AvatarManager.OnlineDetatils.Suitindex);
    }

    [Fact]
    public void PlayerAvatarsShowTheLastWornPartAndTurnBlack()
    {
        AvatarManager avatars = Avatars();
        AvatarManager.currentAvatar = 1;
        AvatarManager.OnlineDetatils.Characterindex = 2;
        AvatarManager.OnlineDetatils.Capindex = -1;
        AvatarManager.OnlineDetatils.Hairindex = 3;
        AvatarManager.OnlineDetatils.Suitindex = 4;
        Constants.turnedblack = true;
        // With cap -1, hair 3 is expected on the Character Image; turnedblack sets the GirlSuit
        // red channel to 0.
        avatars.UpdatePlayer1Avatar();
        Assert.Same(avatars.myallCharacterArray[1].Hair[3], avatars.myUIofCharacter.Character.sprite);
        Assert.Same(avatars.myallCharacterArray[1].Suit[4], avatars.myUIofCharacter.Suit.sprite);
        Assert.Equal(0f, avatars.myUIofCharacter.GirlSuit.color.r);

        Constants.otherturnedblack = false;
        // The last argument selects character 3; the first argument is its face sprite index and
        // the third its suit index.
        avatars.UpdatePlayer2Avatar(1, -1, 2, -1, 3);
        Assert.Same(avatars.myallCharacterArray[3].Character[1], avatars.OtherUIofCharacter.Character.sprite);
        Assert.Same(avatars.myallCharacterArray[3].Suit[2], avatars.OtherUIofCharacter.Suit.sprite);
        Assert.Equal(1f, avatars.OtherUIofCharacter.Suit.color.r);
    }

    [Fact]
    public void SceneChangeFindsTheAvatarImagesAgainByTag()
    {
        AvatarManager avatars = Avatars();
        AvatarManager.currentAvatar = 0;
        AvatarManager.OnlineDetatils.Capindex = AvatarManager.OnlineDetatils.Hairindex = -1;
        avatars.UpdatePlayer2Avatar(4, 1, 2, -1, 1);
        string[] tags = { "face", "suit", "otherface", "othercap", "othersuit" };
        // The gameplay scene creates fresh tagged Images; after loading, the manager's fields must
        // point at these new ones and not at the destroyed originals.
        Host.scenes["gameplay"] = () => { foreach (string tag in tags) Tagged(tag); };
        Constants.turnedblack = true;
        SceneManager.LoadScene("gameplay");
        Host.Frame();
        Assert.Equal(0f, GameObject.FindWithTag("face").GetComponent<Image>().color.r);
        Assert.Same(GameObject.FindWithTag("face").GetComponent<Image>(), avatars.myUIofCharacter.Character);
        Assert.Same(GameObject.FindWithTag("suit").GetComponent<Image>(), avatars.myUIofCharacter.Suit);
        Assert.Same(avatars.myallCharacterArray[1].Cap[1], GameObject.FindWithTag("otherface").GetComponent<Image>().sprite);
        Assert.Same(avatars.myallCharacterArray[1].Suit[2], GameObject.FindWithTag("othersuit").GetComponent<Image>().sprite);
        Assert.Same(GameObject.FindWithTag("othercap").GetComponent<Image>(), avatars.OtherUIofCharacter.Cap);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WinAvatarsPutTheMasterOnRed(bool master)
    {
        // The master's own avatar goes on the red side, the other client's on the green side.
        PhotonNetwork.isMasterClient = master;
        AvatarManager avatars = Avatars();
        AvatarManager.currentAvatar = 0;
        AvatarManager.OnlineDetatils.Characterindex = 1;
        AvatarManager.OnlineDetatils.Capindex = AvatarManager.OnlineDetatils.Hairindex = -1;
        avatars.UpdatePlayer2Avatar(2, -1, 3, -1, 1);
        Image red = Tagged("redAvatar"), green = Tagged("greenAvatar");
        foreach (Image side in new[] { red, green })
            for (int i = 0; i < 3; i++) Tagged("part", side.transform);
        avatars.UpdatePlayer2WinAvatarLocally();
        Transform mine = (master ? red : green).transform, theirs = (master ? green : red).transform;
        Assert.Same(avatars.myallCharacterArray[0].Character[1], mine.GetChild(2).GetComponent<Image>().sprite);
        Assert.Same(avatars.myallCharacterArray[1].Character[2], theirs.GetChild(2).GetComponent<Image>().sprite);
        Assert.Same(avatars.myallCharacterArray[1].Suit[3], theirs.GetChild(1).GetComponent<Image>().sprite);
    }
}
