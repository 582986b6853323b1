/*
 * Shows a timed offer whose "salepump" purchase callback grants coins and seeds scaled to the
 * player's balance, sets the cloud scale, advances production by four hours and plays a reward
 * animation before closing. OnEnable derives the time left from the stored show timestamp, Init
 * fills the reward amounts and labels, and ClickBuy spends those amounts, so Init must run before
 * a purchase. The countdown restarts itself each second while the panel is active and keeps the
 * remaining time in GameManager.timeSale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Sale0 : MonoBehaviour
{
    public Text txtCoin,txtSeed, txtTime;
    public Transform coinTrs,seedTrs;
    /// <summary>
    /// Reward amounts set by Init and granted by ClickBuy.
    /// </summary>
    public double coin,seed;
    public Button bt;
    private void OnEnable()
    {
        // Remaining time is show time plus two hours minus now; shown at 10:00 and opened at
        // 10:30, it gives 1:30:00.
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }
    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        Debug.Log(1);
        bt.interactable = true;
        // Coins equal current Profit with a floor of 150,000,000: 40,000,000 gives 150,000,000,
        // and 900,000,000 stays 900,000,000.
        if (GameManager.Instance.Profit >= 150000000)
        {
            coin = GameManager.Instance.Profit;
        }
        else
        {
            coin = 150000000;
        }
        // Seeds follow the same rule with a floor of 200.
        if (GameManager.Instance.Seed >= 200)
        {
            seed = GameManager.Instance.Seed;
        }
        else
        {
            seed = 200;
        }
        txtSeed.text = GameManager.Instance.GetTextUnit(seed);
        txtCoin.text = GameManager.Instance.GetTextUnit(coin);
        txtTime.gameObject.SetActive(true);
    }

    public void Close()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            GameManager.Instance.ChangeActiveAnimationProduct(true);
            GameManager.Instance.uIControl.gameplayObj.SetActive(true);
            GameManager.Instance.uIControl.obj.SetActive(true);
            if (!GameManager.isCloseOffline)
            {
                GameManager.Instance.CloseGetOffLine();
            }
        }
    }

    public void ClickBuy()
    {
        IapControl.Instance.BuyProductID("salepump", () =>
        {
            bt.interactable = false;
            GameManager.Instance.dataConfig.scaleCloud = 4;
            GameManager.Instance.Profit = GameManager.Instance.Profit + coin;
            GameManager.Instance.ProfitTotal = GameManager.Instance.ProfitTotal + coin;
            GameManager.Instance.dataConfig.profitEarn = GameManager.Instance.dataConfig.profitEarn + coin;
            GameManager.Instance.Seed = GameManager.Instance.Seed + seed;
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            GameManager.Instance.ShowProfitsPerSeconds();
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                // 4 * 60 * 60 is 14,400 seconds, the four hours named in the notice below.
                GameManager.Instance.productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
            }
            GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "4 hours passed", 0);
            GameManager.Instance.GetNewSale();
            StartCoroutine(run());
            GameManager.Instance.LogEventTop(0, 2);
        });
    }

    IEnumerator run()
    {
        // Six rounds 0.1 s apart spawn coin and seed effects for about 0.6 s, then the thank-you
        // panel shows and Close runs.
        for (int i = 0; i < 6; i++)
        {
            GameManager.Instance.InitCoin(coinTrs);
            GameManager.Instance.InitSeed(seedTrs);
            yield return new WaitForSeconds(0.1f);
        }
        GameManager.Instance.uIControl.thankIap.SetActive(true);
        Close();
    }

    public IEnumerator CountDownTimeSale()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.timeSale = GameManager.Instance.timeSale.Subtract(new System.TimeSpan(0, 0, 1));
        // The label is refreshed only while more than one second remains.
        if (GameManager.Instance.timeSale.TotalSeconds > 1)
        {
            txtTime.text = GameManager.Instance.timeSale.Hours.ToString("00") + ":" + GameManager.Instance.timeSale.Minutes.ToString("00") + ":" + GameManager.Instance.timeSale.Seconds.ToString("00");
        }
        if (gameObject.activeInHierarchy)
        {
            // Because it is started by name, StopCoroutine with the same name can end the chain;
            // it is not restarted once the panel is inactive.
            StartCoroutine("CountDownTimeSale");
        }
    }
}
