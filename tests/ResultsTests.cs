/*
 * Tests the game-over screen reached through ToGameplay. The master's results show on the red side
 * and the other player's on the green side. The tests check names, win or lose status, coins,
 * signed stakes, ranking, the shaped Arabic texts and the sound clip. They also check that the
 * order of the two faces follows the girl choices.
 */
using UnityEngine;
using ArabicSupport;
using Xunit;

public class ResultsTests : GameTest
{
    [Theory]
    [InlineData(true, true, 2, 0)]
    [InlineData(true, false, 0, 1)]
    [InlineData(false, true, 1, 2)]
    [InlineData(false, false, 2, 1)]
    public void ResultsShowEachSidesStakeAndTheShapedMessage(bool master, bool won, int mode, int otherMode)
    {
        ToGameplay(master);
        Constants.username = "me";
        Constants.otherplayerusername = "other";
        Constants.gameMode = mode;
        Constants.othergameMode = otherMode;
        // GameOver is called twice with opposite results; 0.3 seconds then lets the results object
        // appear.
        ScoreManager.Instance.GameOver(won);
        ScoreManager.Instance.GameOver(!won);
        Host.Run(0.3f);

        GameOverObject results = Results;
        // The stake is 50 × (mode + 1): mode 2 gives 150 and mode 0 gives 50.
        string stake = (50 * (mode + 1)).ToString(), otherStake = (50 * (otherMode + 1)).ToString();
        var mine = master ? (results.rednameText, results.redPlayerstatusText, results.redCoins, results.redbetCoins, results.redRanking)
            : (results.greennameText, results.greenPlayerstatusText, results.greenCoins, results.greenbetCoins, results.greenRanking);
        var theirs = master ? (results.greennameText, results.greenPlayerstatusText, results.greenCoins, results.greenbetCoins, results.greenRanking)
            : (results.rednameText, results.redPlayerstatusText, results.redCoins, results.redbetCoins, results.redRanking);
        Assert.Equal("me", mine.Item1.text);
        Assert.Equal("other", theirs.Item1.text);
        // Expected texts are shaped with ArabicFixer.Fix using the same flags, so they compare
        // equal to the shaped text shown on screen.
        Assert.Equal(ArabicFixer.Fix(won ? "فوز" : "خسارة", true, true), mine.Item2.text);
        Assert.Equal(ArabicFixer.Fix(won ? "خسارة" : "فوز", true, true), theirs.Item2.text);
        Assert.Equal(stake, mine.Item3.text);
        Assert.Equal((won ? "+" : "-") + stake, mine.Item4.text);
        // Ranking shows the same signed amount as the bet coins.
        Assert.Equal((won ? "+" : "-") + stake, mine.Item5.text);
        Assert.Equal(otherStake, theirs.Item3.text);
        Assert.Equal((won ? "-" : "+") + otherStake, theirs.Item4.text);
        Assert.Equal(ArabicFixer.Fix(won ? "مبروك لقد فزت" : "لقد خسرت", true, true), results.textinMiddle.text);
        Assert.Same(won ? SoundManager.instance.winClip : SoundManager.instance.loseClip, results.GetComponent<AudioSource>().clip);
    }

    [Theory]
    [InlineData(true, true, false)]
    [InlineData(false, true, false)]
    [InlineData(false, false, true)]
    public void FacesAreOrderedByGirlChoice(bool master, bool girl, bool otherGirl)
    {
        ToGameplay(master);
        Constants.girlSelected = girl;
        Constants.girlSelectedByOtherPlayer = otherGirl;
        ScoreManager.Instance.GameOver(true);
        Host.Run(1.1f);
        GameOverObject results = Results;
        var mine = master ? results.RedImageFace : results.GreenImageFace;
        var theirs = master ? results.GreenImageFace : results.RedImageFace;
        var faces = mine.transform.parent;
        // When this player chose the girl, the other player's face comes first; otherwise this
        // player's face is first.
        Assert.Same(girl ? theirs.transform : mine.transform, faces.GetChild(0));
        Assert.Same(girl ? mine.transform : theirs.transform, faces.GetChild(1));
    }
}
