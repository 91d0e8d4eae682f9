/*
 * Runs the parking level's on-screen display. Every frame, Update writes the level clock from
 * gameRule.time as mm:ss and passes the user car's speed to speedInfo. Other code calls in to open
 * the pause, win and fail panels, fill in the bonus and info texts, and swap between the skip
 * button and the driving controls. OpenPause and ClosePause share the "ClosePause" tween id, so a
 * delayed close can be cancelled by a reopen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WelbeVel.Common;
public class CarParkUICtrl : MonoBehaviour
{

    public CarParkGameRule gameRule;
    public SpeedInfo speedInfo;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;
    public Text starTimeText;

    public GameObject pause;
    public GameObject win;

    public GameObject fail;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;

    public Text starInfo;
    public Text timeInfo;
    public Text failHint;
    public GameObject blackmask;



    void Start()
    {

        Destroy(blackmask, 0.5f);


    }
    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
        // inShowingmenu is cleared once showMenuDuration has passed; nothing shown here sets it
        // back to true.
        DOVirtual.DelayedCall(showMenuDuration, () =>
            {
                inShowingmenu = false;
            });

        // If ClosePause ran less than a second ago, its pending call would deactivate the panel
        // that was just reopened, so it is killed here.
        DOTween.Kill("ClosePause");
    }
    public void ClosePause()
    {
        UITween.HideTween("Pause");
        // The panel stays active for one second so the hide tween can play; the id lets OpenPause
        // cancel this.
        DOVirtual.DelayedCall(1f, () =>
            {
                pause.SetActive(false);
            }).SetId("ClosePause");
    }


    public bool isShowFail = false;
    public void OpenFail()
    {
        // The fail panel opens at most once, because nothing shown here resets isShowFail.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }

    }
    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public int nowGameGetMoney { get; set; }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
    {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        // Only the time bonus is stored, not the displayed total; with starB 50 and timeB 30 the
        // total text reads "80" while nowGameGetMoney is 30.
        nowGameGetMoney = timeB;
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    void Update()
    {
        FreashTime();
        speedInfo.SetSpeed(gameRule.userCar.Speed);

    }


    public void ShowInfo(string info)
    {
        infoText.text = info;
        // The same message goes both to the general info line and to the fail panel's hint.
        failHint.text = info;
        UITween.ShowTween("ShowInfo");

    }
    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }
    public void FreashStarTime(float time)
    {
        // Casts truncate the value: 125.7 gives min 2 and sec (int)5.7 = 5, shown as "02:05".
        int min = (int)(time / 60.0f);
        int sec = (int)(time - min * 60);
        starTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }
    void FreashTime()
    {
        // The same mm:ss split as FreashStarTime; minutes of 100 or more print three digits, since
        // "00" only pads.
        int min = (int)(gameRule.time / 60.0f);
        int sec = (int)(gameRule.time - min * 60);
        gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }
    public Button skipButton;
    public RectTransform controlButtonsRoot;
    /// <summary>
    /// The skip button and the control buttons are always shown opposite each other; without a skip
    /// button the controls are still toggled.
    /// </summary>
    public void SetSkipButtonState(bool showFlag)
    {
        if (showFlag)
        {
            if (skipButton != null)
            {
                skipButton.gameObject.SetActive(true);
            }
            SetControlShow(false);
        }
        else
        {
            if (skipButton != null)
            {
                skipButton.gameObject.SetActive(false);
            }
            SetControlShow(true);
        }


    }

    public void SetControlShow(bool bol)
    {
        // With no controls root assigned, the call returns without changing anything.
        if (!controlButtonsRoot)
        {
            return;
        }
        if (bol)
        {
            controlButtonsRoot.localScale = Vector3.one;
        }
        else
        {
            // Hiding uses zero scale, so the control objects stay active while they are invisible.
            controlButtonsRoot.localScale = Vector3.zero;
        }

    }

    public bool inShowingmenu = false;
    public float showMenuDuration = 1.0f;
    public float hideMenuDuration = 1.0f;
}
