/*
 * Runs the shops and the boost, harvest and reset flows of the partial GameManager. The shop
 * openers size the shared scroll content and fill the shared itemShopItems slots from seed offers,
 * gem items or IAP items. Buy methods charge Profit, Seed or Gem, apply the effect, have the
 * products recompute profit, and reopen the shop to show the changed offer list. Gem buys run
 * through a confirm popup that calls the stored ConfirmSeed delegate. Rewarded ads extend boost
 * timers that are saved as timestamps in dataConfig.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Fills slot i from listGroundData.itemSeedList[i], so that list must hold at least as many
    /// offers as there are slots. The width is 380 per card plus 25 for each gap, including both
    /// ends: 5 cards give 5×380 + 6×25 = 2050.
    /// </summary>
    public void OpenShopSeed()
    {
        shopItem.SetActive(true);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();

        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                       itemShopItems.Length * 380 + (itemShopItems.Length + 1) * 25);

        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }

        // Only the first gold offer and the first seed offer are checked, and each is stored when
        // it is affordable; both lists must be non-empty.
        if (Profit >= listGroundData.structItemList[0].price)
        {
            checkUpgradeGold = listGroundData.structItemList[0];
        }

        if (Seed >= listGroundData.itemSeedList[0].price)
        {
            checkUpgradeSeed = listGroundData.itemSeedList[0];
        }

        for (int i = 0; i < itemShopItems.Length; i++)
        {
            if (!itemShopItems[i].gameObject.activeInHierarchy)
            {
                itemShopItems[i].gameObject.SetActive(true);
            }

            // Ids 15, 2, 25 and 14 have their own base items. Any other id indexes
            // baseupgradeProfit at idItem − 16, so id 16 uses entry 0 and id 20 uses entry 4.
            switch (listGroundData.itemSeedList[i].idItem)
            {
                case 15:
                    itemShopItems[i].Init(i, baseScaleAllProfitsSeed, BaseItem.State.seed);
                    break;
                case 2:
                    itemShopItems[i].Init(i, basePowerSeedSeed, BaseItem.State.seed);
                    break;
                case 25:
                    itemShopItems[i].Init(i, baseSaleUpgradeSeed, BaseItem.State.seed);
                    break;
                case 14:
                    itemShopItems[i].Init(i, basex31Profits, BaseItem.State.seed);
                    break;
                default:
                    itemShopItems[i].Init(i, baseupgradeProfit[listGroundData.itemSeedList[i].idItem - 16],
                                          BaseItem.State.seed);
                    break;
            }
        }
    }

    /// <summary>
    /// Advances the shared ad counter in the same way as OpenFeedBack. Gem items fill the first
    /// slots and the remaining slots are hidden; OpenShopSeed reactivates all of them later.
    /// </summary>
    public void OpenGemShop()
    {
        AdsControl.Instance.indexAds++;
        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }
        shopItem.SetActive(true);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();

        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                       baseItemGem.Length * 380 + (baseItemGem.Length + 1) * 25);

        // baseItemGem must be no longer than itemShopItems.
        for (int i = 0; i < baseItemGem.Length; i++)
        {
            itemShopItems[i].Init(baseItemGem[i], BaseItem.State.gem);
        }

        for (int i = baseItemGem.Length; i < itemShopItems.Length; i++)
        {
            if (itemShopItems[i].gameObject.activeInHierarchy)
            {
                itemShopItems[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses the same layout as the gem shop, with baseItemIap, but does not advance the ad counter.
    /// </summary>
    public void OpenIapShop()
    {
        shopItem.SetActive(true);
        shopCow.SetActive(false);
        shopItemNormal.SetActive(false);
        audioControl.OpenButtonNormal();

        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                       baseItemIap.Length * 380 + (baseItemIap.Length + 1) * 25);

        for (int i = 0; i < baseItemIap.Length; i++)
        {
            itemShopItems[i].Init(baseItemIap[i], BaseItem.State.iap);
        }

        for (int i = baseItemIap.Length; i < itemShopItems.Length; i++)
        {
            if (itemShopItems[i].gameObject.activeInHierarchy)
            {
                itemShopItems[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// All three panels are switched off before the cow shop is shown, so any shop that was open
    /// ends up hidden.
    /// </summary>
    public void OpenCowShop()
    {
        shopItem.SetActive(false);
        shopCow.SetActive(false);
        shopItemNormal.SetActive(false);

        shopCow.SetActive(true);
        audioControl.OpenButtonNormal();
    }
    /// <summary>
    /// Charges the offer's price in Profit, applies the effect chosen by idItem, removes the offer
    /// and redraws whichever gold view was open. Ids 0 to 4 are fixed upgrades; higher ids multiply
    /// the ScaleProfit of the product at idItem − 5, so id 7 scales product 2.
    /// </summary>
    public void buyItemGold(StructItemList offer)
    {
        Profit -= offer.price;
        uIControl.ShowNoti(1);
        switch (offer.idItem)
        {
            case 0:
                listGroundData.data[offer.index].isAuto = true;
                break;
            case 1:
                // Closes a share of the gap to 100. With CutAllTime at 20 and a value of 50, 80 ×
                // 50 / 100 = 40 is added, giving 60.
                float a = 100 - CutAllTime;
                CutAllTime += a * (float)offer.value / 100;
                break;
            case 2:
                PowerSeedBonus += offer.value;
                break;
            case 3:
                // Here offer.value holds a product index, not an amount. 90% of the remaining gap
                // to 100 is added, so a saleUpgrade of 50 becomes 95.
                float a1 = 100 - (float)listGroundData.data[(int)offer.value].saleUpgrade;
                listGroundData.data[(int)offer.value].saleUpgrade += (a1 * 90) / 100;
                break;
            case 4:
                ScaleAllProfit *= (float)offer.value;

                // Each global multiplier that is bought queues the next one. c cycles from 0 to
                // 24, the price is basePrice × scaleValue^c and the value is level[c]. With
                // maxIndexScaleAllProfit at 27, c is 2 and the price is basePrice × scaleValue²;
                // the index then becomes 28.
                StructItemList structItemNew = new StructItemList();
                int c = listGroundData.maxIndexScaleAllProfit % 25;
                structItemNew.idItem = baseItemScaleAllProfit.idTypeItem;
                structItemNew.state = BaseItem.State.gold;
                structItemNew.price = baseItemScaleAllProfit.basePrice *
                                      Math.Pow(baseItemScaleAllProfit.scaleValue, c);
                structItemNew.value = baseItemScaleAllProfit.level[c];
                structItemNew.index = listGroundData.maxIndexScaleAllProfit;
                listGroundData.maxIndexScaleAllProfit++;
                listGroundData.structItemList.Add(structItemNew);

                // ScaleAllProfit affects every product, so each one recomputes its profit.
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].GetProfit();
                }

                break;
            default:
                listGroundData.data[(offer.idItem - 5)].ScaleProfit *= offer.value;
                productControl[offer.idItem - 5].GetProfit();
                break;
        }

        GameManager.Instance.ShowProfitsPerSeconds();
        // The offer is removed after the switch, where case 4 may already have added the next
        // offer, so the reopened shop lists it.
        listGroundData.structItemList.Remove(offer);
        if (shopItemNormal.activeInHierarchy)
        {
            OpenShopNprmal();
        }
        else
        {
            OpenShopGold();
        }
    }

    /// <summary>
    /// Seed counterpart of buyItemGold: it also plays the purchase sound and counts mission 2, then
    /// reopens either the normal view or the seed view.
    /// </summary>
    public void buyItemSeed(StructItemList offer)
    {
        Seed -= offer.price;
        audioControl.BuySeed();
        uIControl.ShowNoti(0);
        CheckMission(2, 1);
        switch (offer.idItem)
        {
            case 15:
                ScaleAllProfit *= (float)offer.value;

                StructItemList structItemNew1 = new StructItemList();
                // Queues the next global multiplier bought with seeds. c cycles from 0 to 12, and
                // the exponent is 14 per full cycle plus c, one extra from c = 6 and two extra
                // from c = 10. With maxIndexScaleAllProfitSeed at 20, c is 7 and the exponent is
                // 14 + 7 + 1 = 22.
                int c = listGroundData.maxIndexScaleAllProfitSeed % 13;
                structItemNew1.idItem = baseScaleAllProfitsSeed.idTypeItem;
                structItemNew1.state = BaseItem.State.seed;
                if (c < 6)
                {
                    structItemNew1.price = baseScaleAllProfitsSeed.basePrice *
                                           Math.Pow(baseScaleAllProfitsSeed.scaleValue,
                                                    (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + c));
                }
                else if (c >= 6 && c < 10)
                {
                    structItemNew1.price = baseScaleAllProfitsSeed.basePrice *
                                           Math.Pow(baseScaleAllProfitsSeed.scaleValue,
                                                    (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + c + 1));
                }
                else
                {

                    structItemNew1.price = baseScaleAllProfitsSeed.basePrice *
                                           Math.Pow(baseScaleAllProfitsSeed.scaleValue,
                                                    (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + c + 2));
                }
                structItemNew1.value = baseScaleAllProfitsSeed.level[c];
                structItemNew1.index = listGroundData.maxIndexScaleAllProfitSeed;
                listGroundData.maxIndexScaleAllProfitSeed++;
                listGroundData.itemSeedList.Add(structItemNew1);

                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].GetProfit();
                }

                break;
            case 2:
                PowerSeedBonus += offer.value;
                break;
            case 25:
                // As in the gold version, offer.value is a product index, but only 20% of the gap
                // is added: 50 becomes 60.
                float a = 100 - (float)listGroundData.data[(int)offer.value].saleUpgrade;
                listGroundData.data[(int)offer.value].saleUpgrade += (a * 20) / 100;
                break;
            case 14:
                // The product to triple comes from offer.index, while case 25 takes it from
                // offer.value.
                listGroundData.data[offer.index].ScaleProfit *= 3;
                break;
            default:
                // Ids from 16 upward address productControl at idItem − 16 and raise its level by
                // offer.value, the same offset OpenShopSeed uses for baseupgradeProfit.
                productControl[offer.idItem - 16].UpgradeLevel((int)offer.value);
                productControl[offer.idItem - 16].GetProfit();
                break;
        }

        GameManager.Instance.ShowProfitsPerSeconds();
        listGroundData.itemSeedList.Remove(offer);
        if (shopItemNormal.activeInHierarchy)
        {
            OpenShopNprmal();
        }
        else
        {
            OpenShopSeed();
        }
    }

    /// <summary>
    /// The purchase is deferred: the closure stored in ConfirmSeed captures this offer and runs
    /// only when ConfirmSeedOver50 is called. BuyItemGem writes the same delegate, so whichever of
    /// the two ran last decides what a confirm does.
    /// </summary>
    public void BuyItemSeedOver50(StructItemList offer)
    {
        audioControl.Discover(0);
        ConfirmSeed = () => {
            buyItemSeed(offer);
            audioControl.BuySeed();
        };
        uIControl.confirmSeedObj.SetActive(true);
    }
    /// <summary>
    /// Runs the stored purchase, then hides the popup.
    /// </summary>
    public void ConfirmSeedOver50()
    {
        ConfirmSeed();
        uIControl.confirmSeedObj.SetActive(false);
        audioControl.OpenButtonNormal();
    }

    public void CloseConfrim()
    {
        uIControl.confirmSeedObj.SetActive(false);
        audioControl.OpenButtonBack();
    }

    /// <summary>
    /// Ids 26 to 30 map to baseItemGem entries 0 to 4. Each charges that entry's basePrice in Gem,
    /// adds it to CashSpend and pushes it to the leaderboard as _cash. Any other id changes
    /// nothing.
    /// </summary>
    public void BuyGem(int index)
    {
        audioControl.GoldReach(0);
        switch (index)
        {
            case 26:
                // Each purchase adds 3 to scaleProfitGem, and the new total is shown in the
                // notification; slot 0 is re-initialised so its card reflects the purchase.
                dataConfig.scaleProfitGem += 3;
                Gem -= baseItemGem[0].basePrice;
                CashSpend += baseItemGem[0].basePrice;
                LogEventTop(baseItemGem[0].basePrice, 0);
                itemShopItems[0].Init(baseItemGem[0], BaseItem.State.gem);

                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].GetProfit();
                }
                uIControl.ShowNoti(uIControl.likeSpr,"Profit multiplier x " + dataConfig.scaleProfitGem,0);
                ShowProfitsPerSeconds();
                break;
            case 27:
                Gem -= baseItemGem[1].basePrice;
                CashSpend += baseItemGem[1].basePrice;
                LogEventTop(baseItemGem[1].basePrice, 0);
                // GetSeedReset gives the amount a reset would grant; here it is added without
                // resetting.
                double countSeed = GetSeedReset();
                Seed += countSeed;
                uIControl.ShowNoti(uIControl.likeSpr, GetTextUnit(countSeed)+ " seed stasted", 0);
                break;
            case 28:
                Gem -= baseItemGem[2].basePrice;
                CashSpend += baseItemGem[2].basePrice;
                LogEventTop(baseItemGem[2].basePrice, 0);
                for (int i = 0; i < productControl.Length; i++)
                {
                    // Credits 4 hours (14,400 s) of production to every product; cases 29 and 30
                    // do the same with 604,800 s and 86,400 s.
                    productControl[i].SetProfitAfterTimeItem(3600 * 4);
                }
                uIControl.ShowNoti(uIControl.likeSpr, "4 hours passed", 0);
                break;
            case 29:
        
                Gem -= baseItemGem[3].basePrice;
                CashSpend += baseItemGem[3].basePrice;
                LogEventTop(baseItemGem[3].basePrice, 0);
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].SetProfitAfterTimeItem(3600 * 24 * 7);
                }
                uIControl.ShowNoti(uIControl.likeSpr, "A week passed", 0);
                break;
            case 30:
                Gem -= baseItemGem[4].basePrice;
                CashSpend += baseItemGem[4].basePrice;
                LogEventTop(baseItemGem[4].basePrice, 0);
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].SetProfitAfterTimeItem(86400);
                }
                uIControl.ShowNoti(uIControl.likeSpr, "24 hours passed", 0);
                break;
        }
    }

    /// <summary>
    /// Shows the prompt for too few gems; ConfirmThieuGem then opens shop 1, and CloseThieuGem
    /// returns to the main view.
    /// </summary>
    public void OpenThieuGem()
    {
        audioControl.OpenButtonNormal();
        audioControl.Discover(0);
        uIControl.thieuGemObj.SetActive(true);
    }
    public void ConfirmThieuGem()
    {
        OpenShop(1);
        uIControl.thieuGemObj.SetActive(false);
    }

    public void CloseThieuGem()
    {
        uIControl.obj.SetActive(true);
        ChangeActiveAnimationProduct(true);
        uIControl.thieuGemObj.SetActive(false);
        audioControl.OpenButtonBack();
    }

    /// <summary>
    /// Uses the same deferral as BuyItemSeedOver50, with the gem confirm popup.
    /// </summary>
    public void BuyItemGem(int index)
    {
        audioControl.BuySeed();
        ConfirmSeed = () =>
        {
            BuyGem(index);
        };
        uIControl.confirmGemObj.SetActive(true);
    }
    /// <summary>
    /// Confirm and cancel both log Cash_Tab with nameCashClick, which has to be set beforehand; the
    /// status suffix records which button was pressed.
    /// </summary>
    public void ConfirmBuyItemGem()
    {
        ConfirmSeed();
        audioControl.OpenButtonNormal();
        LogEventClickTabCash(nameCashClick,nameCashClick + "_yes_cash_true");
        uIControl.confirmGemObj.SetActive(false);
    }

    public void CloseConfirmGem()
    {
        uIControl.confirmGemObj.SetActive(false);
        LogEventClickTabCash(nameCashClick, nameCashClick + "_yes_cash_false");
        audioControl.OpenButtonBack();
    }

    public void CloseThankGem()
    {
        uIControl.thankIap.SetActive(false);
        audioControl.OpenButtonBack();
    }
    /// <summary>
    /// Toggles the seed info panel. Every check reads the state before the final SetActive flips
    /// it, so opening runs the else branch and CloseAllPopUp, and closing runs the restore
    /// branches.
    /// </summary>
    public void OpenSeedInfo()
    {
        if (uIControl.seedInfo.activeInHierarchy)
        {
            if (!uIControl.gameplayObj.activeInHierarchy)
            {
                uIControl.gameplayObj.SetActive(true);
            }
            uIControl.obj.SetActive(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            uIControl.obj.SetActive(false);
            uIControl.totalSeedReset.text = GetTextUnit(GetSeedReset());
        }
        if (!uIControl.seedInfo.activeInHierarchy)
        {
            ChangeActiveAnimationProduct(false);
            CloseAllPopUp();
        }
        else
        {
            ChangeActiveAnimationProduct(true);
        }
        
        uIControl.seedInfo.SetActive(!uIControl.seedInfo.activeInHierarchy);
    }

    /// <summary>
    /// Toggles the harvest panel together with the main objects; the ad counter advances only when
    /// uIControl.obj was hidden. On opening, an empty or already passed timeHarvest selects the
    /// free button, and otherwise the countdown starts.
    /// </summary>
    public void ResetObj()
    {
        if (uIControl.obj.activeInHierarchy)
        {
            
            CloseAllPopUp();
            ChangeActiveAnimationProduct(false);
            uIControl.obj.SetActive(false);
     
        }
        else
        {
            AdsControl.Instance.indexAds++;
            if (AdsControl.Instance.indexAds >= 35)
            {
                AdsControl.Instance.showAdsthuong();
            }
            if (!uIControl.gameplayObj.activeInHierarchy)
            {
                uIControl.gameplayObj.SetActive(true);
            }
            ChangeActiveAnimationProduct(true);
            uIControl.obj.SetActive(true);
         
        }

        if (uIControl.resetObj.activeSelf)
        {
            // A coroutine started by name can only be stopped by name, which is why
            // countdownHarvest is started with a string.
            StopCoroutine("countdownHarvest");
            audioControl.OpenButtonBack();
        }
        else
        {
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            uIControl.totalSeedReset.text = GetTextUnit(GetSeedReset());
            
            if (dataConfig.timeHarvest == String.Empty || DateTime.Compare(ReadTimestamp(dataConfig.timeHarvest),UnbiasedTime.Instance.Now()) <= 0)
            {
                uIControl.timeHarvestTxt.gameObject.SetActive(false);
            
                btnFree.SetActive(true);
                btnNotFree.SetActive(false);
            }
            else
            {
                StartCoroutine("countdownHarvest");
            
                btnFree.SetActive(false);
                btnNotFree.SetActive(true);
            }
        }

        uIControl.resetObj.SetActive(!uIControl.resetObj.activeInHierarchy);
    }

    /// <summary>
    /// Computes the remaining time once, then subtracts oneSeconds each second instead of reading
    /// the clock again; timeHarvest itself is never changed here. The text shows the Hours
    /// component, not TotalHours.
    /// </summary>
    IEnumerator countdownHarvest()
    {
        var countTime = ReadTimestamp(dataConfig.timeHarvest).Subtract(UnbiasedTime.Instance.Now());
        uIControl.timeHarvestTxt.text = "Open Market After : " + countTime.Hours +
                                        "h" + countTime.Minutes +
                                        "m" + countTime.Seconds + "s";
        uIControl.timeHarvestTxt.gameObject.SetActive(true);
        while (countTime.TotalSeconds > 0)
        {
            yield return new WaitForSeconds(1);
            countTime = countTime.Subtract(oneSeconds);
            uIControl.timeHarvestTxt.text = "Open Market After : " + countTime.Hours +
                                            "h" + countTime.Minutes +
                                            "m" + countTime.Seconds + "s";
        }

        uIControl.timeHarvestTxt.gameObject.SetActive(false);
    }
    /// <summary>
    /// The harvest is free once timeHarvest is empty or has passed; otherwise a rewarded ad of type
    /// 2 unlocks it. Both paths zero the counters, switch stateGame to reset, add each product's
    /// CheckCountReset after ChangeToReset, and start a new 24-hour wait.
    /// </summary>
    public void HarvestNow()
    {
        if (dataConfig.timeHarvest == String.Empty || DateTime.Compare(ReadTimestamp(dataConfig.timeHarvest),UnbiasedTime.Instance.Now()) <= 0)
        {
            uIControl.gameplayObj.SetActive(false);
            uIControl.resetObj.SetActive(false);
            audioControl.OpenHarvest();

            countRes = 0;
            deCountRes = 0;
            stateGame = StateGame.reset;
            audioControl.OpenButtonNormal();
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToReset();
                countRes += productControl[i].CheckCountReset();
            }
            dataConfig.timeHarvest = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(24));
        }
        else
        {
            AdsControl.Instance.showAdsRewarded((() =>
            {
                uIControl.gameplayObj.SetActive(false);
                uIControl.resetObj.SetActive(false);
                audioControl.OpenHarvest();
                countRes = 0;
                deCountRes = 0;
                stateGame = StateGame.reset;
                audioControl.OpenButtonNormal();
                ShowAds = false;

                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].ChangeToReset();
                    countRes += productControl[i].CheckCountReset();
                }

                dataConfig.timeHarvest = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(24));
            }),2);
        }
        
      
    }

    /// <summary>
    /// A gem-paid harvest that ignores the wait; with fewer than 50 gems nothing happens and no
    /// feedback is shown.
    /// </summary>
    public void HarvestNow50()
    {
        if (Gem >= 50)
        {
            Gem -= 50;
            uIControl.gameplayObj.SetActive(false);
            uIControl.resetObj.SetActive(false);
            audioControl.OpenHarvest();

            countRes = 0;
            deCountRes = 0;
            stateGame = StateGame.reset;
            audioControl.OpenButtonNormal();
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToReset();
                countRes += productControl[i].CheckCountReset();
            }

            dataConfig.timeHarvest = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(24));
        }
    }
    /// <summary>
    /// Seeds are granted from GetSeedReset before anything is cleared. The saved "data" string is
    /// emptied, and dataConfig with its incremented countReset is written before ReloadControl
    /// loads, so the reload sees the reset state.
    /// </summary>
    public void Reset()
    {
        var countSeed = GetSeedReset();
        Seed += countSeed;
        isReset = true;
        CheckMission(1, 1);
        listGroundData = new ListGroundData();
        PlayerPrefs.SetString("data", String.Empty);
        listGroundData = new ListGroundData();
        dataConfig.countReset++;
        PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
        ReloadControl.Instance.Load();
        LogEventReset();
    }

    /// <summary>
    /// Switches every product's animation. On enabling, maybom is active only while the cloud timer
    /// has time left. Decorations 27, 28 and 29 are switched on for xOfflineProfit 2, 3 and 5 in
    /// both branches, and neither branch switches them off.
    /// </summary>
    public void ChangeActiveAnimationProduct(bool value)
    {
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].ChangeOnAnimationProduct(value);
        }

        if (value)
        {

            if (timeCountCloud.TotalSeconds > 0)
            {
                maybom.active = true;
            }
            else
            {
                maybom.active = false;
            }

            if (dataConfig.xOfflineProfit == 2)
            {
                listGameObjectDecoration[27].SetActive(true);
            }
            else if (dataConfig.xOfflineProfit == 3)
            {
                listGameObjectDecoration[28].SetActive(true);
            }
            else if (dataConfig.xOfflineProfit == 5)
            {
                listGameObjectDecoration[29].SetActive(true);
            }
        }
        else
        {
            if (dataConfig.xOfflineProfit == 2)
            {
                listGameObjectDecoration[27].SetActive(true);
            }
            else if (dataConfig.xOfflineProfit == 3)
            {
                listGameObjectDecoration[28].SetActive(true);
            }
            else if (dataConfig.xOfflineProfit == 5)
            {
                listGameObjectDecoration[29].SetActive(true);
            }
        }
    }
    
   
    /// <summary>
    /// Picks the prompt text from the timer state and from whether scaleCloud is 4, then toggles
    /// the rain popup against the main objects; AirClick and LoaClick follow the same pattern with
    /// their own timers.
    /// </summary>
    public void RainClick()
    {
        if (!uIControl.gameplayObj.activeInHierarchy)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        if (timeCountCloud.TotalSeconds <= 0)
        {
            if (dataConfig.scaleCloud != 4)
            {
                uIControl.txtAskRain.text = "View a short video ads to 2x all Profits";
            }
            else
            {
                uIControl.txtAskRain.text = "View a short video ads to 4x all Profits";
            }
        }
        else
        {
            if (dataConfig.scaleCloud != 4)
            {
                uIControl.txtAskRain.text = "View a short video ads active Pump and 2x Profit by 4h!";
            }
            else
            {
                uIControl.txtAskRain.text = "View a short video ads active Pump and 4x Profit by 4h!";
            }
        }
        if (uIControl.rainAskObj.activeInHierarchy)
        {
            uIControl.rainAskObj.SetActive(false);
            uIControl.obj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            uIControl.rainAskObj.SetActive(true);
            uIControl.obj.SetActive(false);
            ChangeActiveAnimationProduct(false);
            audioControl.OpenButtonNormal();
            audioControl.OpenPopupRain();
        }
    }
    
    public void AirClick()
    {
        if (!uIControl.gameplayObj.activeInHierarchy)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        if (timeCountAir.TotalSeconds <= 0)
        {
            uIControl.txtAskAir.text = "View a short video ads active Air and 2x Exp drop by 15m !";
            
        }
        else
        {
            uIControl.txtAskAir.text = "View a short video ads to get 2x Exp drop";
        }
        if (uIControl.AirAskObj.activeInHierarchy)
        {
            uIControl.AirAskObj.SetActive(false);
            uIControl.obj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            uIControl.AirAskObj.SetActive(true);
            uIControl.obj.SetActive(false);
            ChangeActiveAnimationProduct(false);
            audioControl.OpenButtonNormal();
            audioControl.OpenPopupRain();
        }
    }
    
    public void LoaClick()
    {
        if (!uIControl.gameplayObj.activeInHierarchy)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        if (timeCountLoa.TotalSeconds <= 0)
        {
            if (dataConfig.scaleLoa != 4)
            {
                uIControl.txtAskLoa.text = "View a short video ads to 2x all Profits";
                
            }
            else
            {
                uIControl.txtAskLoa.text = "View a short video ads to 4x all Profits";
            }
        }
        else
        {
            if (dataConfig.scaleLoa != 4)
            {
                uIControl.txtAskLoa.text = "View a short video ads active Speaker and 2x Profit by 1h!";
                
            }
            else
            {
                uIControl.txtAskLoa.text = "View a short video ads active Speaker and 4x Profit by 1h!";
            }
        }
        if (uIControl.loaAskObj.activeInHierarchy)
        {
            uIControl.loaAskObj.SetActive(false);
            uIControl.obj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            uIControl.loaAskObj.SetActive(true);
            uIControl.obj.SetActive(false);
            ChangeActiveAnimationProduct(false);
            audioControl.OpenButtonNormal();
            audioControl.OpenPopupRain();
        }
    }
    
    /// <summary>
    /// After a rewarded ad of type 3, adds up what each product's SetDoubleAds returns and passes
    /// the total to getOffline.EndAds.
    /// </summary>
    public void ShowAdsx2Start()
    {
        AdsControl.Instance.showAdsRewarded((() =>
        {
            double totalProfit = 0;
            for (int i = 0; i < productControl.Length; i++)
            {
                totalProfit += productControl[i].SetDoubleAds();
            }

            ShowAds = false;
            getOffline.EndAds(totalProfit);
        }),3);
    }
    
    /// <summary>
    /// The branch depends on the pump button's label. "Free to Extent" grants one hour without an
    /// ad and then changes the label, so the next call takes the ad path.
    /// </summary>
    public void EndShowAdsRain()
    {
        if (uIControl.txtBtnPump.text == "Free to Extent")
        {
            timeCountCloud = timeCountCloud.Add(new TimeSpan(1, 0, 0));
            // Sets the boost to 2 and the saved timestamp to the current time plus one hour, then
            // recomputes profits.
            dataConfig.scaleCloud = 2;
            scaleCloud = dataConfig.scaleCloud;
            uIControl.rainCountObj.SetActive(true);
            uIControl.rainCountObjOnAsk.SetActive(true);
            dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(1, 0, 0)));
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
            uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "x2";
            uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
            uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
            StartCoroutine("CountDownCloud");
            if (PlayerPrefs.GetInt("maybom") != 0)
            {
                CancelNoti("maybom");
            }

            uIControl.txtBtnPump.text = "View to Extent";
            // The reminder fires 15 minutes before the timer ends, so with a 1-hour timer it comes
            // after 45 minutes; any stored earlier reminder is cancelled first.
            CallNoti(timeCountCloud.Subtract(new TimeSpan(0, 15, 0)), "Your water pump is about to run out of electricity. Come and Power Up to remain Water.", "maybom");
        }
        else
        {
            AdsControl.Instance.showAdsRewarded((() =>
            {
                StopCoroutine("CountDownCloud");
                audioControl.OpenButtonNormal();
                voiPhunNuoc.active = true;
                maybom.active = true;
                ShowAds = false;
                if (dataConfig.SunRain100)
                {
                   CountFreeBox++;
                }
                // Once a full day is banked, the timer is clamped to 24 hours. The display then
                // uses TotalHours, because the Hours component of 24 hours is 0.
                if (timeCountCloud.Days >= 1)
                {
                    timeCountCloud = new TimeSpan(24, 0, 0);
                    uIControl.txtAskRain.text = "The pump only works well in 24 hours!";
                    dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(24, 0, 0)));
                    if (dataConfig.scaleCloud != 4)
                    {
                        uIControl.txtAskRain.text = "View a short video ads active Pump and 2x Profit by 4h!";
                    }
                    else
                    {
                        uIControl.txtAskRain.text = "View a short video ads active Pump and 4x Profit by 4h!";
                    }

                    uIControl.rainTimeTxt.text = ((int)timeCountCloud.TotalHours).ToString("00") + ":" +
                                                 timeCountCloud.Minutes.ToString("00") + ":" +
                                                 timeCountCloud.Seconds.ToString("00");
                    uIControl.rainTimeOnAskTxt.text = ((int)timeCountCloud.TotalHours).ToString("00") + ":" +
                                                      timeCountCloud.Minutes.ToString("00") + ":" +
                                                      timeCountCloud.Seconds.ToString("00");
                    StartCoroutine("CountDownCloud");
                }
                else
                {
                    // Otherwise 4 hours are added. When the local scaleCloud is 1,
                    // dataConfig.scaleCloud is raised from 0 to 2 and the timestamp restarts from
                    // the current time; otherwise the saved timestamp is pushed 4 hours later.
                    timeCountCloud = timeCountCloud.Add(new TimeSpan(4, 0, 0));
                    if (scaleCloud == 1)
                    {
                        if (dataConfig.scaleCloud == 0)
                        {
                            dataConfig.scaleCloud = 2;
                        }

                        scaleCloud = dataConfig.scaleCloud;
                        uIControl.rainCountObj.SetActive(true);
                        uIControl.rainCountObjOnAsk.SetActive(true);
                        dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(4, 0, 0)));
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].GetProfit();
                        }
                        ShowProfitsPerSeconds();
                    }
                    else
                    {
                        dataConfig.timeClound = WriteTimestamp(ReadTimestamp(dataConfig.timeClound)
                              .Add(new TimeSpan(4, 0, 0)));
                    }

                    if (dataConfig.scaleCloud != 4)
                    {
                        uIControl.rainCountObj.transform.GetChild(0).gameObject
                                 .GetComponent<UnityEngine.UI.Text>().text = "x2";
                    }
                    else
                    {
                        uIControl.rainCountObj.transform.GetChild(0).gameObject
                                 .GetComponent<UnityEngine.UI.Text>().text = "x4";
                    }

                    uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" +
                                                 timeCountCloud.Minutes.ToString("00") + ":" +
                                                 timeCountCloud.Seconds.ToString("00");
                    uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" +
                                                      timeCountCloud.Minutes.ToString("00") + ":" +
                                                      timeCountCloud.Seconds.ToString("00");
                    StartCoroutine("CountDownCloud");
                    CheckMission(4, 1);
                    if (PlayerPrefs.GetInt("maybom") != 0)
                    {
                        CancelNoti("maybom");
                    }

                    CallNoti(timeCountCloud.Subtract(new TimeSpan(0, 15, 0)), "Your water pump is about to run out of electricity. Come and Power Up to remain Water.", "maybom");
                }
                
            }),0);
        }
    }

    /// <summary>
    /// Runs after a rewarded ad of type 7. With two hours or more left, the timer is clamped to
    /// exactly 2 hours. Otherwise 15 minutes are added: when scaleAir is 1 the boost starts from
    /// the current time, and when it is not, the saved timeAir moves later.
    /// </summary>
    public void EndShowAdsAir()
    {
        AdsControl.Instance.showAdsRewarded((() =>
        {
            StopCoroutine("CountDownAir");
            audioControl.OpenButtonNormal();
            dieuhoa.active = true;
            ShowAds = false;
            if (timeCountAir.Hours >= 2)
            {
                timeCountAir = new TimeSpan(2,0,0);
                uIControl.txtAskAir.text = "The fresh air only works well in 2 hours!";
                dataConfig.timeAir = WriteTimestamp(UnbiasedTime.Instance.Now()
                                                       .Add(new TimeSpan(2, 0, 0)));
                uIControl.txtAskAir.text = "View a short video ads active Air and 2x get Exp drop by 15m!";
                 
                uIControl.airTimeTxt.text = timeCountAir.Hours.ToString("00") + ":" +
                                            timeCountAir.Minutes.ToString("00") + ":" +
                                            timeCountAir.Seconds.ToString("00");
                uIControl.airTimeOnAskTxt.text = timeCountAir.Hours.ToString("00") + ":" +
                                                 timeCountAir.Minutes.ToString("00") + ":" +
                                                 timeCountAir.Seconds.ToString("00");
                StartCoroutine("CountDownAir");
            }
            else
            {
                timeCountAir = timeCountAir.Add(new TimeSpan(0, 15, 0));
                if (scaleAir == 1)
                {
                    if (dataConfig.scaleExp == 1)
                    {
                        dataConfig.scaleExp = 2;
                    }

                    scaleAir = dataConfig.scaleExp;
                    uIControl.AirCountObj.SetActive(true);
                    uIControl.AirCountObjOnAsk.SetActive(true);
                    dataConfig.timeAir = WriteTimestamp(UnbiasedTime.Instance.Now()
                                                           .Add(new TimeSpan(0, 15, 0)));
                }
                else
                {
                    dataConfig.timeAir = WriteTimestamp(ReadTimestamp(dataConfig.timeAir)
                                                           .Add(new TimeSpan(0, 15, 0)));   
                }
                 

                
                uIControl.airTimeTxt.text = timeCountAir.Hours.ToString("00") + ":" +
                                            timeCountAir.Minutes.ToString("00") + ":" +
                                            timeCountAir.Seconds.ToString("00");
                uIControl.airTimeOnAskTxt.text = timeCountAir.Hours.ToString("00") + ":" +
                                                 timeCountAir.Minutes.ToString("00") + ":" +
                                                 timeCountAir.Seconds.ToString("00");
                StartCoroutine("CountDownAir");
            }
        }),7);
    }

}
