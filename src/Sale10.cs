/*
 * Shows a timed offer whose "salespeaker" purchase callback grants coins and seeds scaled to the
 * player's balance, sets the speaker scale, advances production by four hours and plays a reward
 * animation before closing. OnEnable derives the time left from the stored show timestamp, and
 * Init computes the amounts that ClickBuy later grants, so Init must run first. A self-restarting
 * coroutine ticks the shared GameManager.timeSale down once a second and shows it as hh:mm:ss
 * while the panel is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Sale10 : MonoBehaviour
{
    public Text txtCoin, txtSeed,txtTime;
    public Transform coinTrs, seedTrs;
    /// <summary>
    /// Reward amounts filled by Init and added to the balances in ClickBuy.
    /// </summary>
    public double coin,seed;
    public Button bt;
    private void OnEnable()
    {
        // Time left is show time plus two hours minus now; shown at 8:00 and opened at 9:20, it
        // gives 0:40:00.
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }
    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        bt.interactable = true;

        // Coins match current Profit but are never below 150,000,000.
        if (GameManager.Instance.Profit >= 150000000)
        {
            coin = GameManager.Instance.Profit;
        }
        else
        {
            coin = 150000000;
        }

        // Seeds match the current Seed with a floor of 200: 50 gives 200, and 1,000 stays 1,000.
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
        IapControl.Instance.BuyProductID("salespeaker", () =>
        {
            bt.interactable = false;
            GameManager.Instance.dataConfig.scaleLoa = 4;
            GameManager.Instance.Profit = GameManager.Instance.Profit + coin;
            GameManager.Instance.ProfitTotal = GameManager.Instance.ProfitTotal + coin;
            GameManager.Instance.dataConfig.profitEarn = GameManager.Instance.dataConfig.profitEarn + coin;
            GameManager.Instance.Seed = GameManager.Instance.Seed + seed;
            // Each product recomputes its profit before the per-second total is displayed.
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            GameManager.Instance.ShowProfitsPerSeconds();
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                // 14,400 seconds is the four hours named in the notice below.
                GameManager.Instance.productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
            }
            GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "4 hours passed", 0);
            GameManager.Instance.GetNewSale();
            StartCoroutine(run());
            GameManager.Instance.LogEventTop(0, 3);
        });
    }

    IEnumerator run()
    {
        // Six rounds 0.1 s apart spawn coin and seed effects, then the thank-you panel shows and
        // Close hides the offer.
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
        // The text changes only while more than one second remains.
        if (GameManager.Instance.timeSale.TotalSeconds > 1)
        {
            txtTime.text = GameManager.Instance.timeSale.Hours.ToString("00") + ":" + GameManager.Instance.timeSale.Minutes.ToString("00") + ":" + GameManager.Instance.timeSale.Seconds.ToString("00");
        }
        if (gameObject.activeInHierarchy)
        {
            // Restarted by name while the panel is active; deactivating the panel ends the chain.
            StartCoroutine("CountDownTimeSale");
        }
    }
}
