/*
 * Checks CommonPopup's texts, button layout, click order and press animation on bare components.
 * xUnit builds a new instance of the class for each test, so each test gets a fresh popup from the
 * field and constructor. DataManager.Instance, its effects setting and the running tweens still
 * carry over from earlier tests.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommonPopupTests
{
    readonly CommonPopup popup = new GameObject("CommonPopup").AddComponent<CommonPopup>();

    public CommonPopupTests()
    {
        popup.questionText = Make<Text>("questionText");
        popup.yesButton = Make<Button>("yesButton");
        popup.noButton = Make<Button>("noButton");
        popup.yesText = Make<Text>("yesText");
        popup.noText = Make<Text>("noText");
    }

    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Vector2 Position(Button button)
    {
        return button.GetComponent<RectTransform>().anchoredPosition;
    }

    [Fact]
    public void TwoButtonQuestionHidesThenRunsTheClickedCallback()
    {
        string clicks = "";
        popup.Activate(() => clicks += "yes", () => clicks += "no", "Buy?", "ok", "cancel");
        Assert.Equal(("Buy?", "ok", "cancel"), (popup.questionText.text, popup.yesText.text, popup.noText.text));
        // With both buttons, yes and no sit 165 to each side of the centre and 195 below it.
        Assert.Equal(new Vector2(-165, -195), Position(popup.yesButton));
        Assert.Equal(new Vector2(165, -195), Position(popup.noButton));
        Assert.True(popup.noButton.gameObject.activeSelf);

        popup.OnYesButtonClick();
        Assert.Equal("yes", clicks);
        Assert.False(popup.gameObject.activeSelf);
        popup.gameObject.SetActive(true);
        popup.OnNoButtonClick();
        Assert.Equal("yesno", clicks);
        Assert.False(popup.gameObject.activeSelf);

        popup.gameObject.SetActive(true);
        popup.Activate(null, null);
        Assert.Equal(("are you sure?", "yes", "no"), (popup.questionText.text, popup.yesText.text, popup.noText.text));
        popup.OnYesButtonClick();
        Assert.False(popup.gameObject.activeSelf);
        popup.gameObject.SetActive(true);
        popup.OnNoButtonClick();
        Assert.False(popup.gameObject.activeSelf);

        // The follow-up activates the popup again and asks anew. The popup ending shown proves
        // that a click hides it before running the callback, for yes and for no alike.
        VoidCallBack followUp = () =>
        {
            popup.gameObject.SetActive(true);
            popup.Activate(null, null, "Sure?");
        };
        popup.Activate(followUp, followUp);
        popup.OnYesButtonClick();
        Assert.True(popup.gameObject.activeSelf);
        popup.Activate(followUp, followUp);
        popup.OnNoButtonClick();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Sure?", popup.questionText.text);
    }

    [Fact]
    public void OneButtonNoticeCentresYesAndTheNextQuestionShowsNoAgain()
    {
        popup.Activate(null, null, "Saved.", "ok", null);
        // A null no text centres yes and hides no; the next default question puts both back.
        Assert.Equal(new Vector2(0, -195), Position(popup.yesButton));
        Assert.False(popup.noButton.gameObject.activeSelf);

        popup.Activate(null, null);
        Assert.Equal(new Vector2(-165, -195), Position(popup.yesButton));
        Assert.True(popup.noButton.gameObject.activeSelf);
    }

    [Fact]
    public void PressPlaysTheButtonEffectAndScalesUpAndReleaseScalesBack()
    {
        GameObject audioObject = new GameObject("AudioManager");
        AudioManager audio = audioObject.AddComponent<AudioManager>();
        audio.effectSource = audioObject.AddComponent<AudioSource>();
        // The other clip comes first, so the match by name must pass it to find the button effect.
        audio.effectClips = new[] { new AudioClip { name = "other" }, new AudioClip { name = "button" } };
        DataManager.Instance.IsEffectOn = true;
        Transform button = popup.yesButton.transform;

        popup.OnButtonDown(button);
        Assert.True(audio.effectSource.isPlaying);
        Assert.Equal("button", audio.effectSource.clip.name);
        DOTween.Step(0.1f);
        // 1.075 is 1 + 0.1 × 0.75, the OutQuad ease t(2 − t) at t = 0.5, so the press tween to 1.1
        // lasts 0.2 s.
        Assert.Equal(1.075f, button.localScale.x, 5);
        popup.OnButtonUp(button);
        DOTween.Step(0.2f);
        Assert.Equal(new Vector3(1, 1, 1), button.localScale);

        DataManager.Instance.IsEffectOn = false;
        // A fresh source is not playing, so false here shows the press played nothing with effects
        // off, while the scale still grows from 1 to 1.1.
        audio.effectSource = audioObject.AddComponent<AudioSource>();
        popup.OnButtonDown(button);
        Assert.False(audio.effectSource.isPlaying);
        DOTween.Step(0.2f);
        Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), button.localScale);
    }
}
