/*
 * What the timed sales Sale3 ... Sale8 share: OnEnable derives the time left from the stored show
 * timestamp, Init shows the panel, the countdown ticks each second while the panel is active, and
 * ClickBuy passes the sale's purchase to IapControl, whose callback grants the offer, shows the
 * thank-you panel and closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class SaleOffer : MonoBehaviour
{
    public Text txtTime;
    public Button bt;

    protected abstract string productId { get; }
    // The price in dollars, sent with the player's score.
    protected abstract double dollar { get; }
    protected abstract void Grant();

    private void OnEnable()
    {
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }

    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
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
        IapControl.Instance.BuyProductID(productId, () =>
        {
            bt.interactable = false;
            Grant();
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            GameManager.Instance.ShowProfitsPerSeconds();
            GameManager.Instance.GetNewSale();
            GameManager.Instance.LogEventTop(0, dollar);
            GameManager.Instance.uIControl.thankIap.SetActive(true);
            Close();
        });
    }

    public IEnumerator CountDownTimeSale()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.timeSale = GameManager.Instance.timeSale.Subtract(new System.TimeSpan(0, 0, 1));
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
