/*
 * Shows a timed offer whose "salelight" purchase callback grants coins scaled to the player's
 * balance, 300 gems and two free boxes, sets the sun scale and plays a reward animation before
 * closing. Init must fill coin before a purchase. The countdown keeps the remaining time in
 * GameManager.timeSale, which the other offers also use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Sale1 : MonoBehaviour
{
    public Text txtCoin, txtTime;
    public Transform coinTrs,boxTrs,gemTrs;
    public double coin;
    public Button bt;
    private void OnEnable()
    {
        // Remaining time is the stored show time plus two hours minus now, for example 1:15:00 if
        // the offer appeared 45 minutes ago.
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }
    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        bt.interactable = true;
        // Coins equal current Profit but are never less than 150,000,000.
        if (GameManager.Instance.Profit >= 150000000)
        {
            coin = GameManager.Instance.Profit;
        }
        else
        {
            coin = 150000000;
        }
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
        IapControl.Instance.BuyProductID("salelight", () =>
        {
            bt.interactable = false;
            GameManager.Instance.dataConfig.scaleSun = 4;
            GameManager.Instance.Profit = GameManager.Instance.Profit + coin;
            GameManager.Instance.ProfitTotal = GameManager.Instance.ProfitTotal + coin;
            GameManager.Instance.dataConfig.profitEarn = GameManager.Instance.dataConfig.profitEarn + coin;
            GameManager.Instance.Gem = GameManager.Instance.Gem + 300;
            // The 300 gems are also counted in CashPurchase.
            GameManager.Instance.CashPurchase = GameManager.Instance.CashPurchase + 300;

            GameManager.Instance.CountFreeBox = GameManager.Instance.CountFreeBox + 2;

            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            // Products recompute profit before the per-second total is shown.
            GameManager.Instance.ShowProfitsPerSeconds();
            GameManager.Instance.GetNewSale();
            StartCoroutine(run());
            GameManager.Instance.LogEventTop(0, 2);
        });
    }

    IEnumerator run()
    {
        for (int i = 0; i < 6; i++)
        {
            GameManager.Instance.InitCoin(coinTrs);
            GameManager.Instance.InitGem(gemTrs);
            // Only the first two of six rounds spawn a box, one for each box granted; coins and
            // gems spawn every round, 0.1 s apart.
            if (i < 2)
            {
                GameManager.Instance.InitBox(boxTrs);
            }
            
            yield return new WaitForSeconds(0.1f);
        }
        GameManager.Instance.uIControl.thankIap.SetActive(true);
        Close();
    }

    public IEnumerator CountDownTimeSale()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.timeSale = GameManager.Instance.timeSale.Subtract(new System.TimeSpan(0, 0, 1));
        // The label refreshes only while more than one second remains; each tick takes one second
        // off the shared time.
        if (GameManager.Instance.timeSale.TotalSeconds > 1)
        {
            txtTime.text = GameManager.Instance.timeSale.Hours.ToString("00") + ":" + GameManager.Instance.timeSale.Minutes.ToString("00") + ":" + GameManager.Instance.timeSale.Seconds.ToString("00");
        }
        // The chain ends once the panel is no longer active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("CountDownTimeSale");
        }
    }
}
