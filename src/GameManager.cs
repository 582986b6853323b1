/*
 * Keeps the game's currencies, counters and upgrade multipliers and pushes each change straight to
 * the UI. Most values are properties that store into the shared dataConfig or listGroundData
 * objects. Their setters then refresh the matching labels and ask every productControl entry to
 * recompute. The Profit setter does the most work: it re-checks product locks and the box badge,
 * then moves a tutorial forward one step. The step is dataConfig.indexTur, and it advances as the
 * player taps targets set through uIControl.buttonTur. The fields below hold the scene references,
 * item definitions, timers and scale factors that the rest of the class works with.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Opaque mid grey: each channel is 143 of 255, which is about 0.56 once Unity turns it into a
    /// Color.
    /// </summary>
    public Color gray = new Color32(143, 143, 143, 255);
    #region getset data
    /// <summary>
    /// Seed lives in dataConfig, not in listGroundData. The setter refreshes both seed labels and
    /// the power label. It then re-runs GetProfit on every product before ShowProfitsPerSeconds
    /// re-sums the per-second rates, so the total is built from updated products. Last, it calls
    /// CheckUpgrade.
    /// </summary>
    public double Seed
    {
        get { return dataConfig.seed; }
        set
        {
            dataConfig.seed = value;
            uIControl.seedTxt.text = GetTextUnit(value);
            uIControl.seedinShopTxt.text = GetTextUnit(value);
            // The label shows Seed multiplied by the current bonus. For example, a Seed of 20 and
            // a PowerSeedBonus of 5 give 100, which GetTextUnit formats and then "%" is appended.
            uIControl.powerSeedTxt.text = GetTextUnit(value * PowerSeedBonus) + "%";
            foreach (var item in productControl)
            {
                item.GetProfit();
            }
            ShowProfitsPerSeconds();

            CheckUpgrade();
        }
    }

    /// <summary>
    /// Mirrors Seed for the bonus factor. It refreshes the same power label from the other side,
    /// then the products, then the per-second total. Unlike Seed and Profit, it does not call
    /// CheckUpgrade.
    /// </summary>
    public double PowerSeedBonus
    {
        get { return listGroundData.powerSeedBonus; }
        set
        {
            listGroundData.powerSeedBonus = value;
            // The raw double is written without GetTextUnit, so a bonus of 2.5 shows as "2.5%".
            uIControl.powerSeedBonusTxt.text = value + "%";
            uIControl.powerSeedTxt.text = GetTextUnit(Seed * value) + "%";
            foreach (var item in productControl)
            {
                item.GetProfit();
            }
            ShowProfitsPerSeconds();
        }
    }

    /// <summary>
    /// A global profit multiplier kept in listGroundData. Setting it makes each product re-run
    /// GetProfit, but the per-second label is not re-summed here.
    /// </summary>
    public float ScaleAllProfit
    {
        get { return listGroundData.scaleAllProfit; }
        set
        {
            listGroundData.scaleAllProfit = value;
            foreach (var item in productControl)
            {
                item.GetProfit();
            }
        }
    }

    /// <summary>
    /// A global time factor kept in listGroundData. Each product re-runs GetCoolDown rather than
    /// GetProfit after the change.
    /// </summary>
    public float CutAllTime
    {
        get { return listGroundData.cutAllTime; }
        set
        {
            listGroundData.cutAllTime = value;
            foreach (var item in productControl)
            {
                item.GetCoolDown();
            }
        }
    }

    /// <summary>
    /// Adds up GetProfitPerSeconds across all products and shows the sum with a "/s" suffix. With
    /// an empty productControl array the count stays 0.
    /// </summary>
    public void ShowProfitsPerSeconds()
    {
        double count = 0;
        for (int i = 0; i < productControl.Length; i++)
        {
            count += productControl[i].GetProfitPerSeconds();
        }
        uIControl.txtProfitsPerSeconds.text = GetTextUnit(count) + "/s";
    }
    #endregion
    /// <summary>
    /// The value is always stored. The badge is only touched once dataConfig.indexOpenLastGround is
    /// 9 or more; below that, setting the count changes no UI.
    /// </summary>
    public int CountFreeBox
    {
        get { return dataConfig.countFreeBox; }
        set
        {
            dataConfig.countFreeBox = value;

            if (dataConfig.indexOpenLastGround >= 9)
            {
                // A positive count makes the badge's parent visible, enabling it only if it is
                // inactive, and writes the number into it.
                if (value > 0)
                {
                    if (!uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(true);
                    }
                    uIControl.txtCountNotiBox.text = value.ToString();
                }
                else
                {
                    // With no free boxes left, the badge hides only while Profit is below 10^19 ×
                    // 3^countOpenBox. For example, countOpenBox 0 gives 1e19 and countOpenBox 2
                    // gives 9e19. At or above that value the badge stays up, matching the "!"
                    // shown by the Profit setter.
                    if (uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf &&  Profit < Math.Pow(10, 19) * Math.Pow(3, Instance.dataConfig.countOpenBox))
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public int CountGoldBox
    {
        get { return dataConfig.countGoldBox; }
        set
        {
            dataConfig.countGoldBox = value;
        }
    }

    /// <summary>
    /// Backed by a private field of this class rather than dataConfig. The label uses a fixed
    /// denominator, so 12 shows as "12/60".
    /// </summary>
    public int CountProductUnlock
    {
        get { return countProductUnlock; }
        set
        {
            countProductUnlock = value;
            uIControl.txtCountProductUnlock.text = value + "/60";
        }
    }

    /// <summary>
    /// Stores the amount, refreshes both profit labels and re-checks product locks. It then keeps
    /// the box badge in step with the same threshold that CountFreeBox uses, and advances the
    /// tutorial. Tutorial bonuses write listGroundData.profit and the labels directly instead of
    /// assigning Profit. This keeps the setter from calling itself again and re-running the lock,
    /// badge and tutorial checks.
    /// </summary>
    public double Profit
    {
        get {  return listGroundData.profit; }
        set
        {
            listGroundData.profit = value;
            uIControl.ProfitTxt.text = GetTextUnit(value);
            uIControl.ProfitinShopTxt.text = GetTextUnit(value);
            // Product locks are re-checked only in StateGame.normal. In any other state they are
            // left as they are until a later Profit set.
            if (stateGame == StateGame.normal)
            {
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].CheckLock();
                }
            }
            // Applies only when no free boxes remain and indexOpenLastGround is at least 9. Below
            // the threshold the badge is hidden; at or above it the badge appears with "!" in
            // place of a count.
            if (CountFreeBox <= 0 && dataConfig.indexOpenLastGround >= 9)
            {
                if (Profit < Math.Pow(10, 19) * Math.Pow(3, Instance.dataConfig.countOpenBox))
                {
                    if (uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(true);
                        // The text is set only when the badge was hidden, so a count already
                        // showing there is not replaced while it stays active.
                        uIControl.txtCountNotiBox.text = "!";
                    }
                }
            }
            // No tutorial step is checked or started while the getOffline object is active.
            if (!getOffline.gameObject.activeSelf)
            {
                // Each case tests the condition for the current step. When it holds, the case
                // points buttonTur at a target with a callback. Tapping that target runs the
                // callback, which may point buttonTur at the next target. In most cases indexTur
                // moves on only inside the last callback, so the step's condition is tested again
                // on later Profit sets until the player taps. Case 3 is the exception: it moves on
                // at once.
                switch (dataConfig.indexTur)
                {
                    case 0://Tur1
                        // The passed value is stored first, then 10 is added. For example, a value
                        // of 12 is stored as 22 and shown as 22.
                        if (value >= 10)
                        {
                            listGroundData.profit = value + 10;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 10);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 10);
                            StartCoroutine(runInitCoin());
                            uIControl.btnUpgrade.SetActive(true);
                            audioControl.misionSource.Play();
                            uIControl.animNV1.Play("in");
                            // Turning the text object off and back on in the same frame makes
                            // Unity run its OnDisable and OnEnable again.
                            uIControl.txtTut.gameObject.SetActive(false);
                            uIControl.txtTut.gameObject.SetActive(true);
                            uIControl.txtTut.text = "Upgrade your crop to intcrease profit, tap or hold to upgrade.";   
                            // A scale of -1 on x mirrors buttonTur's first child. Each callback
                            // sets it back to 1 once its target is tapped.
                            uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                            
                            uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                            {
                                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                                
                                uIControl.animNV1.Play("out");
                                UpGradeButton();
                                dataConfig.indexTur = 1;
                                uIControl.handMoveObj.SetActive(true);
                                uIControl.handMoveObj.transform.position = positionGround[0].position;
                                // Invoke calls hidehandMoveObj by name after 2 seconds, so the
                                // hand marker shows over ground 0 only briefly.
                                Invoke(nameof(hidehandMoveObj), 2);
                            });
                        }
                        break;
                    case 1://Tur2
                        // Checks slot 0 of listGroundData.data: its idProduct must differ from
                        // string.Empty and its levelProduct must be 5 or more. Here the bonus of
                        // 50 is added only after the tap, not when the condition is met.
                        if (Instance.listGroundData.data[0].idProduct != string.Empty && Instance.listGroundData.data[0].levelProduct >= 5)
                        {
                            uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                            uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                            {
                                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                                uIControl.animNV1.Play("out");
                                UpGradeButton();
                                listGroundData.profit = listGroundData.profit + 50;
                                uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                StartCoroutine(runInitCoin());
                                audioControl.misionSource.Play();
                                dataConfig.indexTur = 2;
                            });
                        }
                        break;
                    case 2://Tur3
                        // The check is strictly greater than priceUnlock[1], and it only runs in
                        // StateGame.normal.
                        if (value > priceUnlock[1] && stateGame == StateGame.normal)
                        {
                            audioControl.misionSource.Play();
                            uIControl.animNV1.Play("in");
                            uIControl.txtTut.text = "Now keep on harvest and advance to your next crop.";
                            // A chain of four taps: ground 1, the first item in the chooser, the
                            // upgrade button, then the upgrade-type label. The 500 bonus is added
                            // at the second tap, and indexTur becomes 3 at the third.
                            uIControl.buttonTur.Init(positionGround[1], () =>
                            {
                                productControl[1].OnClickLock();
                                uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                                {
                                    choseProductControl.itemChoseProducts[0].ClickMe();
                                    uIControl.animNV1.Play("out");
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = listGroundData.profit + 500;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.animNV1.Play("in");
                                    uIControl.txtTut.text = "Oh! You have just compieted your quest and received 500 gold should be easy to get 1000 gold now!";
                                    StartCoroutine(runInitCoin());
                                    // Both coroutines run on this MonoBehaviour, so they stop if
                                    // it is disabled or destroyed.
                                    StartCoroutine(hideGameObject(uIControl.animNV1));
                                    uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                                    uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                                    {
                                        uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                                        UpGradeButton();
                                        dataConfig.indexTur = 3;
                                        uIControl.buttonTur.Init(uIControl.upgradeTypeTxt.transform, () =>
                                        {
                                            ChangeTypeUpgrade();
                                            uIControl.handMoveObj.SetActive(true);
                                            uIControl.handMoveObj.transform.position = positionGround[1].position;
                                            Invoke(nameof(hidehandMoveObj), 2);
                                        });
                                    });
                                });
                            });
                        }
                        break;
                    case 3://Tur4
                        // Unlike the other steps, this one adds 300 and sets indexTur to 4 as soon
                        // as slot 1 reaches level 10. For example, a value of 1000 is stored as
                        // 1300. The tap only runs UpGradeButton.
                        if (Instance.listGroundData.data[1].idProduct != string.Empty && Instance.listGroundData.data[1].levelProduct >= 10)
                        {
                            listGroundData.profit = value + 300;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 300);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 300);
                            dataConfig.indexTur = 4;
                            uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                            uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                            {
                                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                                UpGradeButton();
                            });
                        }
                        break;
                    case 4://Tur5
                        // This step starts only while slot 2's idProduct still equals
                        // string.Empty. Once the chooser fills that slot, the condition no longer
                        // holds.
                        if (value >= 720 && Instance.listGroundData.data[2].idProduct == string.Empty)
                        {
                            uIControl.buttonTur.Init(positionGround[2], () =>
                            {
                                productControl[2].OnClickLock();
                                uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                                {
                                    choseProductControl.itemChoseProducts[0].ClickMe();
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = listGroundData.profit + 500;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    dataConfig.indexTur = 5;
                                });
                            });
                        }
                        break;
                    case 5://Tur6
                        // Reveals the gem, seed, per-second, box and shop UI when profit reaches
                        // 1000. The shop tap then leads to buying the first normal shop item,
                        // which adds 40000 and sets indexTur to 6.
                        if (value >= 1000)
                        {
                            audioControl.misionSource.Play();
                            uIControl.uiGem.SetActive(true);
                            uIControl.uiZigg.SetActive(true);
                            uIControl.uiProfitPerSecond.SetActive(true);
                            uIControl.uiSeed.SetActive(true);
                            uIControl.btnBox.SetActive(true);
                            uIControl.btnShopItem.SetActive(true);
                            for (int i = 0; i < ThungRac.Length; i++)
                            {
                                // Only the entry whose index equals the saved "trash" int stays
                                // active. PlayerPrefs.GetInt returns 0 when the key is absent, so
                                // entry 0 is shown by default.
                                if (i != PlayerPrefs.GetInt("trash"))
                                {
                                    ThungRac[i].gameObject.SetActive(false);
                                }
                                else
                                {
                                    ThungRac[i].gameObject.SetActive(true);
                                }
                            }
                            uIControl.animNV2.Play("in");
                            uIControl.txtTut2.text = "This is Shop you can upgrade your reseach here.";
                            uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                            {
                                OpenShop(0);
                                audioControl.misionSource.Play();
                                uIControl.txtTut2.gameObject.SetActive(false);
                                uIControl.txtTut2.gameObject.SetActive(true);
                                uIControl.txtTut2.text = "Buy the automatic research so your plant with automatically generate money without stopping.";
                                uIControl.buttonTur.Init(itemShopNormal[0].transform, () =>
                                {
                                    itemShopNormal[0].Buy();
                                    dataConfig.indexTur = 6;
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = listGroundData.profit + 40000;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    StartCoroutine(runInitCoin());
                                    uIControl.animNV2.Play("out");
                                    OpenShop(0);
                                });
                            });
                        }
                        break;
                    case 6://Tur7
                        // Needs at least 42000 and an empty slot 3. Choosing the product adds
                        // 500000.
                        if (value >= 42000 && Instance.listGroundData.data[3].idProduct == string.Empty)
                        {
                            uIControl.buttonTur.Init(positionGround[3], () =>
                            {
                                productControl[3].OnClickLock();
                                uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                                {
                                    choseProductControl.itemChoseProducts[0].ClickMe();
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = listGroundData.profit + 500000;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    StartCoroutine(runInitCoin());
                                    dataConfig.indexTur = 7;
                                });
                            });
                        }
                        break;
                    case 7://Tur8
                        // The check is strictly greater than 500000. After the rain button and
                        // then the pump label are tapped, 20000000 is added and indexTur becomes
                        // 8.
                        if (value > 500000)
                        {
                            uIControl.animNV2.Play("in");
                            uIControl.txtTut2.text = "This is the pump, it help with watering the crops, Double your crop producivity.";
                            uIControl.buttonTur.Init(uIControl.btnRainObj.transform, () =>
                            {
                                RainClick();
                                audioControl.misionSource.Play();
                                uIControl.txtBtnPump.text = "Free to Extent";
                                uIControl.buttonTur.Init(uIControl.txtBtnPump.transform, () =>
                                {
                                    uIControl.animNV2.Play("out");
                                    EndShowAdsRain();
                                    dataConfig.indexTur = 8;
                                    listGroundData.profit = listGroundData.profit + 20000000;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    StartCoroutine(runInitCoin());
                                    RainClick();
                                    uIControl.animNV2.Play("in");
                                    uIControl.txtTut2.text = "There you have 20m, this will help get 100m, gold much easier.";
                                    StartCoroutine(hideGameObject(uIControl.animNV2));
                                });
                            });
                        }
                        break;
                    case 8://Tur9
                        // Needs at least 21000000 and an empty slot 4. Choosing the product adds
                        // 50000000.
                        if (value >= 21000000 && Instance.listGroundData.data[4].idProduct == string.Empty)
                        {
                            uIControl.buttonTur.Init(positionGround[4], () =>
                            {
                                productControl[4].OnClickLock();
                                uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                                {
                                    choseProductControl.itemChoseProducts[0].ClickMe();
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = listGroundData.profit + 50000000;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    StartCoroutine(runInitCoin());
                                    dataConfig.indexTur = 9;
                                });
                            });
                        }
                        break;
                    case 9://Tur10
                        // The check is strictly greater than 50000000. It walks through the same
                        // two taps as the pump step, on the other button, and adds 1500000000.
                        if (value > 50000000)
                        {
                            uIControl.animNV2.Play("in");
                            uIControl.txtTut2.text = "The tivi turn on music the crops, Double your crop producivity.";
                            uIControl.buttonTur.Init(uIControl.btnLoaObj.transform, () =>
                            {
                                LoaClick();
                                audioControl.misionSource.Play();
                                uIControl.txtBtnTivi.text = "Free to Extent";
                                uIControl.buttonTur.Init(uIControl.txtBtnTivi.transform, () =>
                                {
                                    uIControl.animNV2.Play("out");
                                    EndShowAdsLoa();
                                    dataConfig.indexTur = 10;
                                    listGroundData.profit = listGroundData.profit + 1500000000;
                                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                                    StartCoroutine(runInitCoin());
                                    LoaClick();
                                    uIControl.animNV1.Play("in");
                                    uIControl.txtTut.text = "Wow ! you unlock plot 5 and reward 1.5B. Let's get 1.57B and advance to next crop.";
                                    StartCoroutine(hideGameObject(uIControl.animNV1));
                                });
                            });
                        }
                        break;
                    case 10://Tur11
                        // Needs at least 1570000000 and an empty slot 5. After the product is
                        // chosen, the player is led to the reset object and then to btnFree. The
                        // daily bonus, settings and rank buttons are enabled along the way.
                        // indexTur becomes 11 only after HarvestNow runs.
                        if (value >= 1570000000 && Instance.listGroundData.data[5].idProduct == string.Empty)
                        {
                            uIControl.buttonTur.Init(positionGround[5], () =>
                            {
                                productControl[5].OnClickLock();
                                uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                                {
                                    choseProductControl.itemChoseProducts[0].ClickMe();
                                    audioControl.misionSource.Play();
                                    uIControl.buttonTur.Init(Instance.uIControl.btnResetObj.transform, () =>
                                    {
                                        audioControl.misionSource.Play();
                                        ResetObj();
                                        uIControl.btndailyBonus.gameObject.SetActive(true);
                                        uIControl.btnSetting.gameObject.SetActive(true);
                                        uIControl.btnRank.SetActive(true);
                                        uIControl.buttonTur.Init(btnFree.transform, () =>
                                        {
                                            HarvestNow();
                                            Instance.dataConfig.indexTur = 11;
                                        });
                                    });
                                });
                            });

                        }
                        break;
                    case 11://Tuto Bonus
                        // Starts on any positive value. Buying the second normal shop item sets
                        // indexTur to 12. No case handles 12, so it falls to default and the
                        // tutorial takes no further steps.
                        if (value > 0)
                        {
                            uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                            {
                                OpenShop(0);

                                uIControl.txtTut2.gameObject.SetActive(false);
                                uIControl.txtTut2.gameObject.SetActive(true);
                                uIControl.txtTut2.text = "Buy the seeds to grow profits";
                                uIControl.buttonTur.Init(itemShopNormal[1].transform, () =>
                                {
                                    audioControl.misionSource.Play();
                                    itemShopNormal[1].Buy();
                                    dataConfig.indexTur = 12;
                                    OpenShop(0);
                                });
                            });
                        }
                        break;
                    default:
                        break;
                }
            }
            // Runs on every Profit set. It comes after any bonus added directly in this setter,
            // such as in cases 0 and 3.
            CheckUpgrade();
        }
    }

    /// <summary>
    /// Plain pass-through to listGroundData with no UI side effects.
    /// </summary>
    public double ProfitTotal
    {
        get { return listGroundData.profitTotal; }
        set { listGroundData.profitTotal = value; }
    }

    /// <summary>
    /// Kept in dataConfig. Both gem labels are refreshed through GetTextUnit.
    /// </summary>
    public double Gem
    {
        get { return dataConfig.gem; }
        set
        {
            dataConfig.gem = value;
            uIControl.gemTxt.text = GetTextUnit(value);
            uIControl.geminShopTxt.text = GetTextUnit(value);
        }
    }

    /// <summary>
    /// CashPurchase, CashEarn and CashSpend store into dataConfig.gemPurchase, gemEran and
    /// gemSpend. They update no labels.
    /// </summary>
    public double CashPurchase
    {
        get { return dataConfig.gemPurchase; }
        set
        {
            dataConfig.gemPurchase = value;
        }
    }

    public double CashEarn
    {
        get { return dataConfig.gemEran; }
        set
        {
            dataConfig.gemEran = value;
        }
    }

    public double CashSpend
    {
        get { return dataConfig.gemSpend; }
        set
        {
            dataConfig.gemSpend = value;
        }
    }
    #region variable
    float timeholdRac;
    /// <summary>
    /// Static, so one value is shared by every GameManager and survives scene loads.
    /// </summary>
    public static bool isReset;
    //Property
    #region UIProperty
    #endregion
    //PropertyObject
    #region Object
    public thungRac[] ThungRac;
    public Sprite bgNgay;
    public Sprite bgDem;
    /// <summary>
    /// Holds profit, profitTotal, powerSeedBonus, scaleAllProfit, cutAllTime and the per-ground
    /// data array that the properties above read and write.
    /// </summary>
    public ListGroundData listGroundData;
    public GameObject popupRate;
    public GameObject popupUpdateGame;
    public GameObject panelStastPlant;
    public GameObject panelSale;
    public GameObject btnFree;
    public GameObject btnNotFree;
    public GameObject[] listGameObjectDecoration;
    public BaseProduct[] baseProducts;
    public BaseProduct[] baseLegendMonth;
    public string nameCashClick;
    /// <summary>
    /// The tutorial uses indexes 0 to 5 as buttonTur and hand-marker targets, in step with
    /// productControl and listGroundData.data.
    /// </summary>
    public Transform[] positionGround;
    public Transform canvasProduct;
    public Sprite[] groundSpr;
    public Sprite[] podiumSpr;
    public Sprite[] frameSpr;
    public Sprite[] profitXe;
    public Sprite imgBox;
    public Color[] frameColor;
    public Sprite[] avaKhung;
    public ItemChoseProduct item;
    public Image avaPlants;
    public Text txtnamePlant;
    public Text txtnameClass;
    public Text txtBaseProfit;
    public GameObject btnBuy;
    public GameObject khungava;
    public GameObject khungbt;
    public GameObject khungcomingsoon;
    public GameObject tuong;
    public GameObject panelShopTrash;
    public GameObject panelRank;
    /// <summary>
    /// Holds seed, gem, the box counters, indexOpenLastGround and indexTur for the properties
    /// above.
    /// </summary>
    public DataConfig dataConfig;

    /// <summary>
    /// Every Seed, PowerSeedBonus, ScaleAllProfit or CutAllTime change runs through this whole
    /// array. ShowProfitsPerSeconds sums it, and Profit re-checks each entry's lock.
    /// </summary>
    public ProductControl[] productControl;
    public GameObject bg;
    public GameObject ground;
    public GameObject shopItem;
    public GameObject shopItemNormal;
    public GameObject shopCow;
    public GameObject rainbowObj;
    public GameObject denHighObj;

    public GameObject cowX5;
    public GameObject cowX2;
    public GameObject cowNull;
    #endregion
    //PropertyButton
    #region Button
    public GameObject btnShareFB;
    public GameObject btnYoutube;
    public GameObject btnLikeFB;

    /// <summary>
    /// Eleven GameObjects, sale0 to sale10, each paired with a typed script field declared below.
    /// </summary>
    public GameObject sale0;
    public GameObject sale1;
    public GameObject sale2;
    public GameObject sale3;
    public GameObject sale4;
    public GameObject sale5;
    public GameObject sale6;
    public GameObject sale7;
    public GameObject sale8;
    public GameObject sale9;
    public GameObject sale10;
    public touchButton btnThungRac;

    Sale0 sale0Scripts;
    Sale1 sale1Scripts;
    Sale2 sale2Scripts;
    Sale3 sale3Scripts;
    Sale4 sale4Scripts;
    Sale5 sale5Scripts;
    Sale6 sale6Scripts;
    Sale7 sale7Scripts;
    Sale8 sale8Scripts;
    Sale9 sale9Scripts;
    Sale10 sale10Scripts;


    #endregion
    public SpriteRenderer bgRender;
    /// <summary>
    /// The tutorial's third step compares profit against priceUnlock[1].
    /// </summary>
    public double[] priceUnlock;
    public ParticleSystem phaogiay;

    bool OpenDaily;
    public bool ShowAds;
    List<int> listIndexBox;
    public FlyCam Drone;
    public static bool isCloseOffline;
    public ChoseProductControl choseProductControl;
    public UIControl uIControl;
    public GetOffline getOffline;
    public ItemShopItem[] itemShopItems;
    /// <summary>
    /// The tutorial buys itemShopNormal[0] in case 5 and itemShopNormal[1] in case 11.
    /// </summary>
    public ItemShopItem[] itemShopNormal;
    public BaseLevelList[] listDataUpgradeGround;
    bool firstTimeOn = false;
    StructItemList checkUpgradeGold;
    StructItemList checkUpgradeSeed;
    #endregion
    #region AssetFly
    public GameObject shop;
    public GameObject rainObj;
    public GameObject coinFly;
    public GameObject expFly;
    public GameObject resetObjFly;
    public GameObject boxFly;
    public GameObject gemFly;
    public GameObject seedFly;
    public BaseItem baseItemAuto;
    public BaseItem baseItemCutAllTime;
    public BaseItem baseItemPowerSeed;
    public BaseItem baseItemSaleUpgrade;
    public BaseItem baseItemScaleAllProfit;
    public BaseItem[] baseItemScale1Profit;
    public BaseItem[] baseupgradeProfit;
    public BaseItem basePowerSeedSeed;
    public BaseItem baseSaleUpgradeSeed;
    public BaseItem baseScaleAllProfitsSeed;
    public BaseItem basex31Profits;
    public BaseItem[] baseItemGem;
    public BaseItem[] baseItemIap;
    public BaseMission[] baseMission;
    public BaseDecoration[] baseDecoration;
    public TrailRenderer trailObj;
    #endregion
    #region ListFly
    public List<BoxFly> boxFlyList;
    public List<CoinFly> coinFlyList;
    public List<ExpFly> expFlyList;
    public List<GemFly> gemFlyList;
    public List<SeedFly> seedFlyList;
    public List<ResetObjControl> resetObjControls;
    #endregion
    public double[] StartBootsQuality;
    public double baseBoots;
    public double speedBoots; 
    /// <summary>
    /// Private, unlike the other TimeSpan counters in this group.
    /// </summary>
    TimeSpan timeCountRainBow;
    public TimeSpan timeCountThungRac;
    public TimeSpan timeSale;
    public TimeSpan timeCountLoa;
    public TimeSpan timeCountCloud;
    public TimeSpan timeCountAir;
    /// <summary>
    /// A TimeSpan of exactly one second.
    /// </summary>
    public TimeSpan oneSeconds = new TimeSpan(0, 0, 1);
    /// <summary>
    /// The four scale factors start at 1.
    /// </summary>
    public double scaleCloud = 1;
    public double scaleRainbow = 1;
    public double scaleLoa = 1;
    public double scaleAir = 1;
    List<BaseProduct> listCommon;
    List<BaseProduct> listUncommon;
    List<BaseProduct> listRare;
    List<BaseProduct> listLegendary;
    List<BaseProduct> listVip;
    public List<BaseProduct> listLock;
    public bool buyTrashInShop = false;
    public Animation animXe;
    bool changeListProductZigg;
    int countRes;
    int deCountRes;
    public SpriteRenderer sprProfitXe;
    int countProductUnlock;
    public double totalProfitHigh;
    public AudioControl audioControl;
    #region Action
    Action ConfirmSeed;
    #endregion
    #region StateGame
    /// <summary>
    /// The Profit setter re-checks product locks and allows the third tutorial step only while this
    /// equals StateGame.normal.
    /// </summary>
    public StateGame stateGame;
    public StateUpgrade stateUpgrade;
    #endregion
}
