/*
 * Runs a two-hour in-app sale panel for a gem-and-box pack. Enabling the panel recomputes the
 * remaining time in GameManager.timeSale. CountDownTimeSale then ticks that time down once a
 * second and redraws the clock while the panel stays active. ClickBuy passes the purchase to
 * IapControl, and its success callback grants the pack and starts a reward animation that ends by
 * closing the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sale9 : MonoBehaviour
{
    public Text txtTime;

    public Transform boxGoldenTrs;
    public Transform boxTrs;

    public Transform gemTrs;
    public Button bt;

    private void OnEnable()
    {
        // Remaining time is the stored sale start plus two hours, minus the unbiased current time.
        // A sale shown at 10:00 and opened at 10:30 leaves 1:30:00.
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }

    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Buying is enabled again here because a finished purchase leaves the button disabled.
        bt.interactable = true;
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
        IapControl.Instance.BuyProductID("goldenboxpack", () =>
        {
            bt.interactable = false;

            GameManager.Instance.CountFreeBox += 10;
            GameManager.Instance.CountGoldBox += 10;

            GameManager.Instance.Gem += 300;
            GameManager.Instance.CashPurchase += 300;

            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            GameManager.Instance.ShowProfitsPerSeconds();

            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                // 14400 seconds is four hours of profit, which matches the "4 hours passed"
                // notice.
                GameManager.Instance.productControl[i].SetProfitAfterTimeItem(14400);
            }

            GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "4 hours passed", 0);
            GameManager.Instance.GetNewSale();

            StartCoroutine(run());

            GameManager.Instance.LogEventTop(0, 5);
        });
    }

    /// <summary>
    /// Spawns six waves of gem and box effects 0.1 seconds apart, then shows the thank-you panel
    /// and closes the sale.
    /// </summary>
    IEnumerator run()
    {
        for (int i = 0; i < 6; i++)
        {
            GameManager.Instance.InitGem(gemTrs);
            GameManager.Instance.InitBox(boxTrs);
            GameManager.Instance.InitBox(boxGoldenTrs);
            yield return new WaitForSeconds(0.1f);
        }

        GameManager.Instance.uIControl.thankIap.SetActive(true);
        Close();
    }

    /// <summary>
    /// Each run waits one second, subtracts it, and restarts itself by name only while the panel is
    /// active in the hierarchy, so closing the panel ends the loop. The clock is redrawn only while
    /// more than one second remains, so it keeps its last value once time runs out. Only the Hours,
    /// Minutes and Seconds components are shown.
    /// </summary>
    public IEnumerator CountDownTimeSale()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.timeSale = GameManager.Instance.timeSale.Subtract(new TimeSpan(0, 0, 1));
        if (GameManager.Instance.timeSale.TotalSeconds > 1)
        {
            txtTime.text = GameManager.Instance.timeSale.Hours.ToString("00") + ":" + GameManager.Instance.timeSale.Minutes.ToString("00") + ":" + GameManager.Instance.timeSale.Seconds.ToString("00");
        }
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("CountDownTimeSale");
        }
    }
}
