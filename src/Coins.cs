/*
 * Shows the player's money. OnEnable copies the value straight into the text. After that, Update
 * checks the user data every checkTime seconds of real time, and only when the amount has changed
 * does it animate the text toward the new number. The TextChangeAnimation that does this is added
 * on the first change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Coins : MonoBehaviour
{
    public Text text;
    private float nowTime;

    private int nowMoney;

    private TextChangeAnimation textAnim;
    public float checkTime = 0.5f;
    void Start()
    {
        // realtimeSinceStartup ignores Time.timeScale, so polling continues while the game is
        // paused.
        nowTime = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        nowMoney = Main.Sington().GetUserData().money;
        text.text = string.Empty + nowMoney;
    }

    void FreashCoins()
    {
        int money = Main.Sington().GetUserData().money;
        if (money == nowMoney)
        {
            return;
        }
        nowMoney = money;
        if (!textAnim)
        {
            textAnim = text.gameObject.AddComponent<TextChangeAnimation>();
        }

        textAnim.ChangeNum(nowMoney, null);
    }

    public void OnShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

    void Update()
    {
        if (nowTime + checkTime < Time.realtimeSinceStartup)
        {
            nowTime = Time.realtimeSinceStartup;
            FreashCoins();
        }
    }

}
