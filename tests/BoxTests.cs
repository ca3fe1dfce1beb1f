/*
 * Checks Box's open animation with tweens stepped by hand. An inactive box gets its two images and
 * is then shown. The same sequence runs twice: the lid and body are checked at their start look,
 * opened, stepped through half and then all of one second, and hidden and shown again to replay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share PlayerPrefs, DataManager.Instance and the running tweens.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BoxTests
{
    static UIImageObject MakeImage(string name)
    {
        GameObject image = new GameObject(name);
        image.AddComponent<Image>();
        return image.AddComponent<UIImageObject>();
    }

    static void AssertLook(UIImageObject image, float y, float alpha)
    {
        Assert.Equal(0, image.ownRectTransform.anchoredPosition.x);
        Assert.Equal(y, image.ownRectTransform.anchoredPosition.y);
        Assert.Equal(new Color(0, 1, 1, alpha), image.ownImage.color);
    }

    [Fact]
    public void OpenMovesAndFadesFromTheResetLookAndReplaysOnceShownAgain()
    {
        GameObject boxObject = new GameObject("Box");
        boxObject.SetActive(false);
        Box box = boxObject.AddComponent<Box>();
        box.box_upper = MakeImage("box_upper");
        box.box_body = MakeImage("box_body");
        boxObject.SetActive(true);

        for (int show = 0; show < 2; show++)
        {
            AssertLook(box.box_upper, 52, 1);
            AssertLook(box.box_body, -31, 1);

            box.Open();
            DOTween.Step(0.5f);
            // Half a second into a one-second InQuint tween gives 0.5^5 = 0.03125, so the lid sits
            // at 52 + 15.625 = 67.625 and its alpha at 0.96875.
            AssertLook(box.box_upper, 52 + 500 * 0.03125f, 1 - 0.03125f);
            AssertLook(box.box_body, -31 - 500 * 0.03125f, 1 - 0.03125f);
            DOTween.Step(0.5f);
            AssertLook(box.box_upper, 552, 0);
            AssertLook(box.box_body, -531, 0);

            boxObject.SetActive(false);
            boxObject.SetActive(true);
        }
    }
}
