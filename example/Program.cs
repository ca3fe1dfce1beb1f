// The start: plays the engine's part for the game's scripts. It builds the objects that the scene
// holds, sends them the engine's events, steps the frames, plays a player's clicks and saves
// PlayerPrefs at the end, as Unity does when the application quits.
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// A frame is 1/32 s, a power of two, so the time sums in Frames stay exact: Frames(1) runs 32
// steps, and Frames(0.2f) runs 7, since 0.1875 is below 0.2 and 0.21875 is not.
const float frame = 1f / 32;

void Frames(float seconds)
{
    for (float time = 0; time < seconds; time += frame)
    {
        // Tweens move only through this call, so every animation below advances only inside
        // Frames.
        DOTween.Step(frame);
    }
}

T Make<T>(string name) where T : Component, new()
{
    return new GameObject(name).AddComponent<T>();
}

// UIImageObject's Awake looks up the Image, so the Image is added first; in the other order
// ownImage would stay null.
UIImageObject MakeImage(string name)
{
    GameObject image = new GameObject(name);
    image.AddComponent<Image>();
    return image.AddComponent<UIImageObject>();
}

DataManager data = DataManager.Instance;
Console.WriteLine($"save loaded: money {(int)data.Money}, stage {(int)data.CurStage}, inventory {data.inventory.Count}, hand {data.handBlocks.Count}");

GameObject audioObject = new GameObject("AudioManager");
AudioManager audio = audioObject.AddComponent<AudioManager>();
audio.effectSource = audioObject.AddComponent<AudioSource>();
// PlayEffect picks a clip by its name and only while the saved effects setting is on, so the press
// below sets this clip only if both hold.
audio.effectClips = new[] { new AudioClip { name = "button" } };

GameObject boxObject = new GameObject("Box");
// Unity gives components of an inactive object Awake and OnEnable only on activation, so Box
// starts up after both images are set.
boxObject.SetActive(false);
Box box = boxObject.AddComponent<Box>();
box.box_upper = MakeImage("box_upper");
box.box_body = MakeImage("box_body");

void PrintBox(string when)
{
    Console.WriteLine($"box {when}: lid y {box.box_upper.ownRectTransform.anchoredPosition.y}, body y {box.box_body.ownRectTransform.anchoredPosition.y}, "
        + $"alpha {box.box_upper.ownImage.color.a}/{box.box_body.ownImage.color.a}");
}

boxObject.SetActive(true);
PrintBox("shown");
box.Open();
Frames(1);
PrintBox("after Open and 1 s");
// Hiding and showing again sends the disable and enable events; the box test expects the start
// look back before the second Open.
boxObject.SetActive(false);
boxObject.SetActive(true);
PrintBox("shown again");
box.Open();
Frames(1);
PrintBox("after Open again and 1 s");

GameObject popupObject = new GameObject("CommonPopup");
CommonPopup popup = popupObject.AddComponent<CommonPopup>();
popup.questionText = Make<Text>("questionText");
popup.yesButton = Make<Button>("yesButton");
popup.noButton = Make<Button>("noButton");
popup.yesText = Make<Text>("yesText");
popup.noText = Make<Text>("noText");

void PrintPopup()
{
    Vector2 yes = popup.yesButton.GetComponent<RectTransform>().anchoredPosition;
    Vector2 no = popup.noButton.GetComponent<RectTransform>().anchoredPosition;
    Console.WriteLine($"popup: \"{popup.questionText.text}\" [{popup.yesText.text}] at ({yes.x}, {yes.y}), "
        + (popup.noButton.gameObject.activeSelf ? $"[{popup.noText.text}] at ({no.x}, {no.y})" : "no button hidden"));
}

// A click hides the popup before running its callback, so this callback activates it again for the
// one-button notice to show.
popup.Activate(() =>
{
    DataManager.Instance.Money += 100;
    Console.WriteLine($"yes callback: 100 coins added, money {(int)DataManager.Instance.Money}");
    popupObject.SetActive(true);
    popup.Activate(null, null, "Coins added.", "ok", null);
}, () => Console.WriteLine("no callback"), "Take 100 coins?", "take", "leave");
PrintPopup();

Transform yesTransform = popup.yesButton.transform;
// The popup test expects the press to scale the button to 1.1 within 0.2 s; seven frames are
// 0.21875 s, so that tween has ended by the print.
popup.OnButtonDown(yesTransform);
Frames(0.2f);
Console.WriteLine($"yes pressed: effect \"{audio.effectSource.clip?.name}\" played {audio.effectSource.isPlaying}, scale {yesTransform.localScale.x}");
popup.OnButtonUp(yesTransform);
Frames(0.2f);
Console.WriteLine($"yes released: scale {yesTransform.localScale.x}");
popup.OnYesButtonClick();
Console.WriteLine($"popup shown after click: {popupObject.activeSelf}");
PrintPopup();
popup.OnYesButtonClick();
Console.WriteLine($"popup shown after click: {popupObject.activeSelf}");

popupObject.SetActive(true);
popup.Activate(null, null);
PrintPopup();
popup.OnNoButtonClick();
Console.WriteLine($"popup shown after no click: {popupObject.activeSelf}");

// Setting Money writes its key without flushing, so this Save keeps the added coins for the next
// run.
PlayerPrefs.Save();
