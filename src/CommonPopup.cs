using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// CommonPopup 스크립트입니다.
/// 2개의 버튼을 가지는 간단한 팝업 스크립트입니다.
/// </summary>
public class CommonPopup : MonoBehaviour
{
	#region 인스펙터 변수 선언문
	public Text questionText;				//팝업에 표시할 메시지 텍스트
	
	public Text yesText;					//Y 버튼 텍스트
	public Text noText;						//N 버튼 텍스트
	
	public Button yesButton;				//Y 버튼
	public Button noButton;					//N 버튼
	#endregion
	
	public VoidCallBack onYesButtonClick;
	public VoidCallBack onNoButtonClick;
	
	/// <summary>
	/// CommonPopup 스크립트를 사용하기전에 꼭 사용해야하는 함수!
	/// 팝업을 띄우기 전에 호출해주세요.
	/// </summary>
	/// <param name="_onYes">yesButton을 눌렀을 때 실행됩니다.</param>
	/// <param name="_onNo">noButton을 눌렀을 때 실행됩니다.</param>
	/// <param name="_questionString"> 팝업에 표시할 메인 메시지</param>
	/// <param name="_yesString">yesButton에 표시할 내용 
	/// ex) Yes 혹은 예</param>
	/// <param name="_noString">noButton에 표시할 내용
	/// ex) No 혹은 아니오</param>
	public void Activate(VoidCallBack _onYes, VoidCallBack _onNo, string _questionString = "are you sure?", string _yesString = "yes", string _noString = "no")
	{
		//parameter로 들어오는 string 값에 따라 2개의 버튼 혹은 1개의 버튼만 사용할 지 설정합니다.
		if (_noString == null)
		{
			// A null no-text means single-button mode: yes is centred and no is hidden.
			yesButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -195);
			noButton.gameObject.SetActive(false);
		}
		else
		{
			// Two-button mode puts the buttons 165 either side of centre and must re-show no,
			// since an earlier single-button call hid it.
			yesButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165, -195);
			noButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(165, -195);
			noButton.gameObject.SetActive(true);
		}
		
		//넘겨받은 외부 함수를 각각의 버튼을 누를 시 실행 시키도록 합니다.
		this.onYesButtonClick = _onYes;
		this.onNoButtonClick = _onNo;
		
		//Text 컴포넌트의  text 속성을 parameter로 들어온 string을 변환시킵니다.
		questionText.text = _questionString;
		
		yesText.text = _yesString;
		// In single-button mode this sets null on a hidden label.
		noText.text = _noString;
	}
	
	//YesButton을 눌렀을 시 호출될 함수입니다.
	public void OnYesButtonClick()
	{
		// Hides before the callback, so a callback may reopen this popup for a follow-up question.
		this.gameObject.SetActive(false);
		
		// Callbacks may be null; the popup still closes.
		if (onYesButtonClick != null)
		{
			onYesButtonClick();
		}
	}
	
	//NoButton을 눌렀을 시 호출될 함수입니다.
	public void OnNoButtonClick()
	{
		this.gameObject.SetActive(false);
		
		if (onNoButtonClick != null)
		{
			onNoButtonClick();
		}
	}
	
	public void OnButtonDown(Transform _ownTransform)
	{
		AudioManager.Instance.PlayEffect("button");
		// Kills the running scale tween first so press and release tweens never fight over the
		// scale.
		_ownTransform.DOKill();
		_ownTransform.DOScale(1.1f, 0.2f);
	}
	
	public void OnButtonUp(Transform _ownTransform)
	{
		_ownTransform.DOKill();
		_ownTransform.DOScale(1f, 0.2f);
	}
}
