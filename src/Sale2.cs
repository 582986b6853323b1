/*
 * Offers a farm upgrade for one product. Init resolves a product id to an index into
 * dataZiggProducts and shows that product in two item cards. The "farmlvup" purchase callback
 * grants seeds, 500 gems and 12 free boxes, sets that product's levels to 1, unlocks it, advances
 * production by four hours and animates the rewards before closing. ix is shared between Init and
 * ClickBuy, so Init with a valid id must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Sale2 : MonoBehaviour
{
    public Text txtSeed, txtTime;
    public Transform boxTrs, seedTrs, gemTrs;
    public double seed;
    public Button bt;
    public ItemChoseProduct item1,item2;
    /// <summary>
    /// Index into dataZiggProducts, set by Init and used by ClickBuy.
    /// </summary>
    int ix;
    private void OnEnable()
    {
        // Time left is the stored show time plus two hours minus now.
        GameManager.Instance.timeSale = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
    }
    public void Init(string id)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        bt.interactable = true;
        ix = GameManager.Instance.GetIndexDataZigg(id);
        // Seeds equal the current Seed, but never fewer than 200.
        if (GameManager.Instance.Seed >= 200)
        {
            seed = GameManager.Instance.Seed;
        }
        else
        {
            seed = 200;
        }
        txtSeed.text = GameManager.Instance.GetTextUnit(seed);
        item1.Init(GameManager.Instance.dataConfig.dataZiggProducts[ix]);
        // Both cards show the same product; the second passes an extra 1.
        item2.Init(GameManager.Instance.dataConfig.dataZiggProducts[ix],1);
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
        IapControl.Instance.BuyProductID("farmlvup", () =>
        {
            bt.interactable = false;

            GameManager.Instance.CountFreeBox = GameManager.Instance.CountFreeBox + 12;

            GameManager.Instance.Seed = GameManager.Instance.Seed + seed;
            GameManager.Instance.Gem = GameManager.Instance.Gem + 500;
            // The 500 gems are also added to CashPurchase.
            GameManager.Instance.CashPurchase = GameManager.Instance.CashPurchase + 500;

            // Sets the product's index field and every entry of normal to 1.
            GameManager.Instance.dataConfig.dataZiggProducts[ix].index = 1;
            for (int i = 0; i < GameManager.Instance.dataConfig.dataZiggProducts[ix].normal.Length; i++)
            {
                GameManager.Instance.dataConfig.dataZiggProducts[ix].normal[i] = 1;
            }
            // Removes only the first listLock entry with this product's id and counts one unlock.
            // The break right after RemoveAt means shifted indexes are never read, and if nothing
            // matches, nothing changes.
            for (int i = 0; i < GameManager.Instance.listLock.Count; i++)
            {
                if (GameManager.Instance.listLock[i].idProduct == GameManager.Instance.dataConfig.dataZiggProducts[ix].idProduct)
                {
                    GameManager.Instance.listLock.RemoveAt(i);
                    GameManager.Instance.CountProductUnlock++;
                    break;
                }
            }
            // Profits are recomputed before the per-second total is shown and before the four-hour
            // (14,400 s) advance.
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].GetProfit();
            }
            GameManager.Instance.ShowProfitsPerSeconds();
            for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
            {
                GameManager.Instance.productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
            }
            GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "4 hours passed", 0);
            GameManager.Instance.GetNewSale();
            StartCoroutine(run());
            GameManager.Instance.LogEventTop(0, 4);
        });
    }

    IEnumerator run()
    {
        // Six rounds 0.1 s apart spawn seed, gem and box effects, then the thank-you panel shows
        // and Close runs.
        for (int i = 0; i < 6; i++)
        {
            GameManager.Instance.InitSeed(seedTrs);
            GameManager.Instance.InitGem(gemTrs);
            GameManager.Instance.InitBox(boxTrs);
            yield return new WaitForSeconds(0.1f);
        }
        GameManager.Instance.uIControl.thankIap.SetActive(true);
        Close();
    }

    public IEnumerator CountDownTimeSale()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.timeSale = GameManager.Instance.timeSale.Subtract(new System.TimeSpan(0, 0, 1));
        // The label updates only while more than one second remains.
        if (GameManager.Instance.timeSale.TotalSeconds > 1)
        {
            txtTime.text = GameManager.Instance.timeSale.Hours.ToString("00") + ":" + GameManager.Instance.timeSale.Minutes.ToString("00") + ":" + GameManager.Instance.timeSale.Seconds.ToString("00");
        }
        if (gameObject.activeInHierarchy)
        {
            // Restarted by name each second until the panel is no longer active in the hierarchy.
            StartCoroutine("CountDownTimeSale");
        }
    }
}
