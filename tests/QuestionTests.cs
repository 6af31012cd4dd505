/*
 * Drives the letter-board quiz through GameTest's helpers. Tapping a tile opens the question for
 * its letter; Answer is the player's pick and AnswerByAI the computer's, and Host.Run advances
 * game time so delayed colour resets and the computer's own answers can fire. The tests check the
 * question text, scoring of 10 per right answer, tile ownership colours and the end of the match
 * when a chain of tiles links both walls.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class QuestionTests : GameTest
{
    [Fact]
    public void EveryLetterHasItsQuestion()
    {
        ToGameplay();
        string[] letters = AllHarfManagerInitializer.Instance.Haroofnames;
        // Question i belongs to letter i, and its first option starts with that letter.
        Assert.Equal(letters.Length, QuestionManager.Instance.questions.Count);
        for (int i = 0; i < letters.Length; i++)
            Assert.StartsWith(letters[i], QuestionManager.Instance.questions[i].Option1.optionContent);
    }

    [Fact]
    public void ChosenLetterShowsItsQuestionOnTheButtons()
    {
        ToGameplay();
        GameTiles tile = TileNamed("23");
        Host.Tap(tile.gameObject);
        QuestionAndOptions question = QuestionManager.Instance.questions[tile.index];
        // The statement is shown with a leading space after ArabicFixer.Fix; option 1 is on the
        // Right button's first child.
        Assert.Equal(" " + ArabicFixer.Fix(question.QuestionStatement, true, true),
            QuestionManager.Instance.questionStatement.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(ArabicFixer.Fix(question.Option1.optionContent, true, true),
            Right.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(4, Answers.Select(o => o.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text).Distinct().Count());

        // The right answer does not always sit on the same button.
        int[] places = Board.Select(t => { Host.Tap(t.gameObject); return Right.index; }).Distinct().ToArray();
        Assert.True(places.Length > 1);
    }

    [Fact]
    public void PlayersRightPickClaimsTheTileInItsColour()
    {
        ToGameplay();
        PlayerClaims("23");
        Assert.True(TileNamed("23").turnedRed);
        // D16666 marks the player's claimed tile and any wrong button, 70D565 the right button;
        // after just over a second the button goes back to white.
        AssertColor("D16666", Shown(TileNamed("23")));
        AssertColor("70D565", Right.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(10, ScoreManager.Player1Score);
        Assert.False(TilesManager.canBlink);
        Host.Run(1.05f);
        AssertColor("FFFFFF", Right.GetComponent<UnityEngine.UI.Image>().color);

        // On the other client the player is green.
        ToGameplay(master: false);
        PlayerClaims("24");
        Assert.True(TileNamed("24").turnedGreen);
    }

    [Fact]
    public void PlayersWrongPickPlaysTheWrongSoundAndLeavesTheQuestionOpen()
    {
        ToGameplay();
        Host.Tap(TileNamed("23").gameObject);
        Options wrong = Wrong;
        wrong.Answer();
        AssertColor("D16666", wrong.GetComponent<UnityEngine.UI.Image>().color);
        AudioSource sound = SoundManager.instance.GetComponent<AudioSource>();
        Assert.Same(SoundManager.instance.wrongAnswerClip, sound.clip);
        Assert.True(sound.isPlaying);
        Assert.False(TileNamed("23").turnedRed);
        Assert.Equal(0, ScoreManager.Player1Score);
        Host.Run(1.05f);
        AssertColor("FFFFFF", wrong.GetComponent<UnityEngine.UI.Image>().color);
        Right.Answer();
        Assert.True(TileNamed("23").turnedRed);
    }

    [Fact]
    public void ComputersRightPickClaimsTheTileAndChoosesTheNextLetter()
    {
        ToGameplay();
        Host.Tap(TileNamed("23").gameObject);
        Options right = Right;
        right.AnswerByAI();
        Assert.True(TileNamed("23").turnedGreen);
        AssertColor("70D565", right.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(10, ScoreManager.Player2Score);

        // A later pick of the player's claims nothing.
        right.Answer();
        Assert.False(TileNamed("23").turnedRed);

        // After 2.9 seconds the same tile is still current; by 3.2 seconds more, the computer has
        // moved to a new unclaimed tile and blinking resumes.
        Host.Run(2.9f);
        Assert.Same(TileNamed("23"), QuestionManager.Instance.currentTile);
        Host.Run(3.2f);
        Tile next = QuestionManager.Instance.currentTile;
        Assert.NotSame(TileNamed("23"), next);
        Assert.False(next.turnedRed || next.turnedGreen);
        Assert.True(TilesManager.canBlink);
    }

    [Fact]
    public void ComputersWrongPickDisablesItsButton()
    {
        ToGameplay();
        Host.Tap(TileNamed("23").gameObject);
        Options wrong = Wrong;
        wrong.AnswerByAI();
        AssertColor("D16666", wrong.GetComponent<UnityEngine.UI.Image>().color);
        // A wrong computer pick leaves its button unclickable until the next question.
        Assert.False(wrong.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(TileNamed("23").turnedGreen);
        Assert.Equal(0, ScoreManager.Player2Score);

        // The next question makes every button white and clickable again.
        Host.Tap(TileNamed("24").gameObject);
        Assert.All(AIManager.Instance.ChoicesButtons, b => Assert.True(b.interactable));
    }

    [Fact]
    public void ComputerAnswersWithinThreeToTenSecondsUnlessThePlayerWasRightOrTheGameIsOver()
    {
        ToGameplay();
        // With the game over, no answer is expected even after 10.1 seconds.
        Constants.gameisover = true;
        Host.Tap(TileNamed("25").gameObject);
        Host.Run(10.1f);
        Assert.All(AIManager.Instance.ChoicesButtons, b => AssertColor("FFFFFF", b.GetComponent<UnityEngine.UI.Image>().color));
        Assert.False(TileNamed("25").turnedGreen);

        Constants.gameisover = false;
        // A right player pick stops the computer answering, so its score stays 0.
        PlayerClaims("24");
        Host.Run(10.1f);
        Assert.True(TileNamed("24").turnedRed);
        Assert.Equal(0, ScoreManager.Player2Score);

        Host.Tap(TileNamed("23").gameObject);
        // No answer is expected before 2.9 seconds; by about 10.1 seconds the computer must have
        // answered right (tile green) or wrong (button disabled).
        Host.Run(2.9f);
        Assert.All(AIManager.Instance.ChoicesButtons, b => AssertColor("FFFFFF", b.GetComponent<UnityEngine.UI.Image>().color));
        Host.Run(7.2f);
        Assert.True(TileNamed("23").turnedGreen || AIManager.Instance.ChoicesButtons.Any(b => !b.interactable));
    }

    [Theory]
    [InlineData(true, true, "11 12 13 14 15", true)]
    [InlineData(false, true, "11 21 31 41 51", true)]
    [InlineData(true, false, "15 24 33 42 51", false)]
    public void ChainLinkingBothWallsEndsTheMatch(bool master, bool byPlayer, string chain, bool playerWon)
    {
        ToGameplay(master);
        // Tile 35 goes to the opposite side first, so the final check sees that tile cleared too.
        Host.Tap(TileNamed("35").gameObject);
        if (byPlayer) Right.AnswerByAI(); else Right.Answer();
        foreach (string tile in chain.Split(' '))
        {
            Assert.False(Constants.gameisover);
            Host.Tap(TileNamed(tile).gameObject);
            if (byPlayer) Right.Answer(); else Right.AnswerByAI();
        }
        Assert.True(Constants.gameisover);
        Assert.Equal(playerWon, GameOverObject.myplayerwon);
        // The whole board is cleared for the next round, the other side's tile too.
        Assert.All(Board, t => Assert.False(t.turnedRed || t.turnedGreen));
        // The results object appears only after about a second.
        Host.Run(1.1f);
        Assert.True(Results.gameObject.activeSelf);
    }
}
