/*
 * Checks Arabic shaping through Fix3dTextCS on a Text and an InputField, its keyboard-layout
 * toggles, an answer button's Options, and FixGUITextCS with SetArabicTextExample. Each test
 * builds its objects and runs one Host.Frame, where Start runs, before checking the text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArabicTextTests : GameTest
{
    /// <summary>
    /// قمر shaped and reversed for display: ر final U+FEAE, م medial U+FEE4, ق initial U+FED7.
    /// </summary>
    const string Qamar = "قمر", QamarShaped = "\uFEAE\uFEE4\uFED7";

    static T With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    [Fact]
    public void TextIsShapedOnStartAndStatementsArePrepended()
    {
        GameObject go = new GameObject("statement");
        Text text = With<Text>(go);
        text.text = Qamar;
        Fix3dTextCS fix = With<Fix3dTextCS>(go);
        Host.Frame();
        Assert.Equal(QamarShaped, text.text);

        fix.ClearStatement();
        Assert.Equal("", text.text);
        fix.addTextOfText(Qamar);
        fix.addTextOfText("بر");
        // The later statement comes first, separated by spaces.
        Assert.Equal(" \uFEAE\uFE91 " + QamarShaped, text.text);
    }

    [Fact]
    public void InputFieldIsShapedOnceAsItIsTyped()
    {
        GameObject go = new GameObject("input");
        InputField input = With<InputField>(go);
        input.contentType = InputField.ContentType.Password;
        With<Fix3dTextCS>(go);
        Host.Frame();
        Assert.Equal(InputField.ContentType.Standard, input.contentType);
        input.text = Qamar;
        // A second pass of ArabicFixer.Fix would reverse the line back, so this value shows
        // exactly one pass.
        Assert.Equal(QamarShaped, input.text);
    }

    [Fact]
    public void TogglesConvertBetweenKeyboardLayouts()
    {
        GameObject go = new GameObject("toggles");
        Text text = With<Text>(go);
        Fix3dTextCS fix = With<Fix3dTextCS>(go);
        fix.correctOnStart = false;
        text.text = "ضص ١";
        fix.convertToEnglish = true;
        Host.Frame();
        // ض and ص map to q and w, the digit becomes 1 and the order is reversed; the toggle then
        // turns itself off.
        Assert.Equal("1 wq", text.text);
        Assert.False(fix.convertToEnglish);
        text.text = "qw?";
        fix.convertToArabic = true;
        Host.Frame();
        Assert.Equal("؟صض", text.text);

        // A character with no mapping yields this message in place of a conversion.
        Assert.Equal("error sent letter was   !Which was not found in the list ", Fix3dTextCS.changeEnglishToArabic("q!"));
        Assert.Equal("error sent letter was   xWhich was not found in the list ", Fix3dTextCS.changeArabicToEnglish("ضx"));
    }

    [Fact]
    public void AnswerButtonKeepsHarakatJoinsLamAlefAndUsesHinduDigits()
    {
        GameObject button = new GameObject("answer");
        new GameObject("label").transform.parent = button.transform;
        Text label = With<Text>(button.transform.GetChild(0).gameObject);
        Options option = With<Options>(button);
        option.setOptionContents("سَلام 5", true);
        // س is initial, U+FEB3, and keeps its fatha after it. Lam and alef join into the U+FEFC
        // ligature. م stands isolated because alef does not join forward, and 5 becomes ٥.
        Assert.Equal("٥ \uFEE1\uFEFC\uFEB3\u064E", label.text);
        Assert.True(option.isCorrect);
    }

    [Fact]
    public void GuiTextsAreShapedOnStart()
    {
        GameObject gui = new GameObject("gui");
        GUIText guiText = With<GUIText>(gui);
        FixGUITextCS fix = With<FixGUITextCS>(gui);
        fix.text = "بَاب 12";
        fix.tashkeel = false;
        GameObject example = new GameObject("example");
        GUIText exampleText = With<GUIText>(example);
        With<SetArabicTextExample>(example).text = "عام 2024";
        Host.Frame();
        // With the fatha dropped: ب before ا is initial, ا is final, and the last ب is isolated.
        // The digits 12 stay in their own order as ١٢.
        Assert.Equal("١٢ \uFE8F\uFE8E\uFE91", guiText.text);
        Assert.Equal("This sentence (wrong display):\nعام 2024\n\nWill appear correctly as:\n2024 \uFEE1\uFE8E\uFECB", exampleText.text);
    }
}
