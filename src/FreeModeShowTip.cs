/*
 * Shows a free-mode lock tip with star progress toward the unlock threshold, and types out a tip
 * message when clicked. Start hooks the button, runs ShowHide, then has UITween hide the named
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeModeShowTip : MonoBehaviour {

	public string UITweenName;
	public Text StarInfo;
	public Image StarFill;

	public Text TipText;
	public Button clickButton;

	public float delayHideTime = 5;

	// Use this for initialization
	void Start () {

		if(clickButton){
			clickButton.onClick.AddListener(Onclick);
		}

		ShowHide();

		UITween.SetTweenHide(UITweenName);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ShowHide(){
		// The object stays active only while free mode is locked; for example, 12 of 30 stars
		// shows "12/30" and a fill of 0.4.
		gameObject.SetActive(!ModeInfo.GetSington().UnlockFreeMode());

		StarInfo.text = ModeInfo.GetSington().NowStarNumber()+"/"+Main.Sington().GetUserData().unlockStarsNumber;
		StarFill.fillAmount = (float)ModeInfo.GetSington().NowStarNumber()/(float)Main.Sington().GetUserData().unlockStarsNumber;
	}

	public void Onclick(){
		if(!UITween.GetIsTweening(UITweenName)){
			UITween.ShowTween(UITweenName);
		}

		OutPutTextShow(TipText,TipText.text);
	}


	[ContextMenu("textShow")]
    public void OutPutTextShow(Text text ,string inputStr,  float intervalTime = 0.1f){
		int strLength  = inputStr.Length;
		string outputStr = null;
		for(int index =0 ; index <strLength ; index++ )
		{
			int charCount = index + 1;
			// Each call shows one more character, so at the default 0.1 s interval a 20-character
			// text completes after 1.9 s; the true flag makes the delays ignore Time.timeScale.
			DOVirtual.DelayedCall(intervalTime*index,()=>{
				outputStr = inputStr.Substring(0 , charCount);
				text.text = outputStr;
			},true);
		}
	}
}
