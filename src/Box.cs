/*
 * Puts a two-part box image back in its closed, opaque pose each time it is enabled, and Open
 * slides the two parts apart while fading them out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Box : MonoBehaviour
{
    public UIImageObject box_upper;
    public UIImageObject box_body;

    //레이블에 배치된 박스의 기본 상태를 설정해줍니다.
    void OnEnable()
    {
		box_upper.ownRectTransform.anchoredPosition = new Vector2(0, 52);
		box_upper.ownImage.color = new Color(0, 1, 1, 1);
		
		box_body.ownRectTransform.anchoredPosition = new Vector2(0, -31);
		box_body.ownImage.color = new Color(0, 1, 1, 1);
    }

    public void Open()
    {
		// SetRelative makes 500 an offset, so the lid moves from 52 to 552; OnEnable restores it
		// for the next Open.
		box_upper.ownRectTransform.DOAnchorPosY(500, 1).SetEase(Ease.InQuint).SetRelative();
		box_upper.ownImage.DOFade(0, 1).SetEase(Ease.InQuint);
		
		box_body.ownRectTransform.DOAnchorPosY(-500, 1).SetEase(Ease.InQuint).SetRelative();
		box_body.ownImage.DOFade(0, 1).SetEase(Ease.InQuint);
    }
}
