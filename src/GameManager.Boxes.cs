/*
 * Runs the timed boosts, the random box drops and the box rewards for the GameManager partial
 * class, plus helpers that close popups or restore the main view. EndShowAdsLoa adds an hour to
 * the speaker boost, either free or after a rewarded ad. ShowRainBow adds a day to the rainbow
 * boost. Each boost keeps its end time in dataConfig as a DateTime binary string, written by
 * WriteTimestamp and read by ReadTimestamp, and its countdown coroutine is stopped and restarted
 * by name. CreateBox may count a free box and launch a flying box, and OpenBoxNormal rolls a crop
 * by rarity and a card piece from that crop's current tier, raising the crop's index when the tier
 * is full.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// When the button reads "Free to Extent", the hour is granted at once without an ad and the
    /// button switches to "View to Extent". Otherwise a rewarded ad is shown and the grant runs in
    /// its callback. Both paths recompute each ProductControl's profit or extend the stored end
    /// time, then restart CountDownLoa.
    /// </summary>
    public void EndShowAdsLoa()
    {
        if (uIControl.txtBtnTivi.text == "Free to Extent")
        {
            // The free grant adds one hour to the remaining time and sets the stored scale to 2,
            // replacing a stored 4.
            timeCountLoa = timeCountLoa.Add(new TimeSpan(1, 0, 0));
            dataConfig.scaleLoa = 2;
            scaleLoa = dataConfig.scaleLoa;
            uIControl.loaCountObj.SetActive(true);
            uIControl.loaCountObjAsk.SetActive(true);
            // The stored end time becomes now plus one hour, taken from UnbiasedTime, not the
            // previous end plus one hour.
            dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(1, 0, 0)));
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
            uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
            uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
            uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
            // The coroutine is started by name so StopCoroutine("CountDownLoa") can find it later.
            StartCoroutine("CountDownLoa");
            uIControl.txtBtnTivi.text = "View to Extent";
            // A nonzero PlayerPrefs "loadai" value marks a pending reminder, which is cancelled
            // before a new one is scheduled under the same key.
            if (PlayerPrefs.GetInt("loadai") != 0)
            {
                CancelNoti("loadai");
            }
            // The reminder gets the remaining time minus 15 minutes, so 1:00:00 left gives
            // 0:45:00.
            CallNoti(timeCountLoa.Subtract(new TimeSpan(0, 15, 0)), "Your speaker is about to run out of electricity. Come and Power Up to remain Music.", "loadai");
        }
        else
        {
            // The lambda runs once the rewarded ad completes; the trailing 4 is passed to
            // showAdsRewarded unchanged.
            AdsControl.Instance.showAdsRewarded(() =>
            {
                // The running countdown is stopped first so the StartCoroutine calls below never
                // leave two countdowns ticking the same TimeSpan.
                StopCoroutine("CountDownLoa");
                audioControl.OpenButtonNormal();
                ShowAds = false;
                loaTivi.loaBat = true;
                if (dataConfig.loa100)
                {
                    // With dataConfig.loa100 set, each watched ad also adds one to the free box
                    // count.
                    CountFreeBox++;
                }
                // If a day or more remains, the time is set to exactly 24 hours instead of gaining
                // an hour, and the end time becomes now plus 24 hours.
                if(timeCountLoa.Days >= 1)
                {
                    timeCountLoa = new TimeSpan(24, 0, 0);
                    uIControl.txtAskLoa.text = "The Speaker only works well in 24 hours!";
                    dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(24, 0, 0)));
                    if (dataConfig.scaleLoa != 4)
                    {
                        uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                    }
                    else
                    {
                        uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                    }
                    // TotalHours is used because a 24-hour TimeSpan has Hours 0; (int)24.0 gives
                    // the label 24:00:00.
                    uIControl.loaTimeTxt.text = ((int)timeCountLoa.TotalHours).ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                    uIControl.loaTimeOnAskTxt.text = ((int)timeCountLoa.TotalHours).ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                    StartCoroutine("CountDownLoa");
                }
                else
                {
                    // With less than a day left, one hour is added, so 0:20:00 becomes 1:20:00.
                    timeCountLoa = timeCountLoa.Add(new TimeSpan(1, 0, 0));
                    // When scaleLoa is 1 the boost is switched on: a stored scale of 0 becomes 2,
                    // a stored 4 is kept, and the end time is counted from now.
                    if (scaleLoa == 1)
                    {
                        if (dataConfig.scaleLoa == 0)
                        {
                            dataConfig.scaleLoa = 2;
                        }
                        scaleLoa = dataConfig.scaleLoa;
                        uIControl.loaCountObj.SetActive(true);
                        uIControl.loaCountObjAsk.SetActive(true);
                        dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(1, 0, 0)));
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].GetProfit();
                        }
                        ShowProfitsPerSeconds();
                        loaTivi.loaBat = true;
                    }
                    else
                    {
                        // If the boost is already on, the stored end time moves one hour later,
                        // matching the hour added to timeCountLoa.
                        dataConfig.timeLoa = WriteTimestamp(ReadTimestamp(dataConfig.timeLoa).Add(new TimeSpan(1, 0, 0)));
                    }
                    // Mission 10 advances by one for each ad-paid hour; the free grant and the
                    // 24-hour branch leave it unchanged.
                    CheckMission(10, 1);
                    // The prompt and the badge both say x4 only when the stored scale is 4,
                    // otherwise x2.
                    if (dataConfig.scaleLoa != 4)
                    {
                        uIControl.txtAskLoa.text = "View a short video ads active Speaker and 2x Profit by 1h!";
                    }
                    else
                    {
                        uIControl.txtAskLoa.text = "View a short video ads active Speaker and 4x Profit by 1h!";
                    }
                    if (dataConfig.scaleLoa != 4)
                    {
                        uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                    }
                    else
                    {
                        uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                    }
                    uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                    uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                    StartCoroutine("CountDownLoa");
                    if (PlayerPrefs.GetInt("loadai") != 0)
                    {
                        CancelNoti("loadai");
                    }
                    CallNoti(timeCountLoa.Subtract(new TimeSpan(0, 15, 0)), "Your speaker is about to run out of electricity. Come and Power Up to remain Music.", "loadai");
                }
            }, 4);
        }
    }

    /// <summary>
    /// Adds 24 hours to the rainbow boost. If scaleRainbow is 1, the boost is switched to 3, its
    /// end time set to now plus a day, and every ProductControl recomputes its cooldown. Otherwise
    /// the stored end time moves a day later. The timer is then shown, the mission counter and
    /// check row are reset, the button is disabled and the countdown restarts.
    /// </summary>
    public void ShowRainBow()
    {
        // The countdown is stopped before the restart below so only one CountDownRainBow runs.
        StopCoroutine("CountDownRainBow");

        timeCountRainBow = timeCountRainBow.Add(new TimeSpan(24, 0, 0));
        audioControl.Discover(0);
        if (scaleRainbow == 1)
        {
            scaleRainbow = 3;
            rainbowObj.SetActive(true);
            dataConfig.timeRainBow = WriteTimestamp(UnbiasedTime.Instance.Now().Add(new TimeSpan(24, 0, 0)));
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetCoolDown();
            }
            ShowProfitsPerSeconds();
        }
        else
        {
            dataConfig.timeRainBow = WriteTimestamp(ReadTimestamp(dataConfig.timeRainBow).Add(new TimeSpan(24, 0, 0)));
        }
        uIControl.txtTimeRainBow.gameObject.SetActive(true);
        // TotalHours keeps totals above a day readable: 30 hours shows 30:mm:ss, where Hours would
        // show 06.
        uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
        if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
        {
            uIControl.txtTimeRainBow.gameObject.SetActive(true);
        }
        // countMission goes back to 0, and every image in imgRainbow is set to checkRainbowSpr[1],
        // so the check row matches the cleared counter.
        dataConfig.countMission = 0;
        for (int i = 0; i < uIControl.imgRainbow.Length; i++)
        {
            uIControl.imgRainbow[i].sprite = uIControl.checkRainbowSpr[1];
        }
        uIControl.rainBowBt.interactable = false;
        uIControl.rainbowImg.sprite = uIControl.rainbowSpr[0];
        StartCoroutine("CountDownRainBow");
        audioControl.GoldReach(1);
    }
    /// <summary>
    /// Boxes drop only once dataConfig.indexOpenLastGround is 9 or more. Integer Random.Range
    /// excludes its upper bound, so the odds are 1 in 400 in normal state, 1 in 30 in reset state
    /// and 1 in 50 in high state. Other states have no case and never drop.
    /// </summary>
    public void CreateBox(Transform trs)
    {
        if (dataConfig.indexOpenLastGround >= 9)
        {
            switch (stateGame)
            {
                case StateGame.normal:
                    if (UnityEngine.Random.Range(0, 400) == 0)
                    {
                        CountFreeBox++;
                        InitBox(trs);
                    }
                    break;
                case StateGame.reset:
                    if (UnityEngine.Random.Range(0, 30) == 0)
                    {
                        CountFreeBox++;
                        InitBox(trs);
                    }
                    break;
                case StateGame.high:
                    if (UnityEngine.Random.Range(0, 50) == 0)
                    {
                        CountFreeBox++;
                        InitBox(trs);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Launches a flying coin from trs. The first entry of coinFlyList is reused when the list is
    /// not empty; otherwise a new coinFly is instantiated under this GameManager.
    /// </summary>
    public void InitCoin(Transform trs)
    {
        if (coinFlyList.Count > 0)
        {
            coinFlyList[0].Init(trs.position);
        }
        else
        {
            Instantiate(coinFly, transform).GetComponent<CoinFly>().Init(trs.position);
        }
    }
    /// <summary>
    /// Uses the same pooling as InitCoin. Only a newly made gem gets a random offset of up to 0.4
    /// units on x and y; a reused one starts exactly at trs.
    /// </summary>
    public void InitGem(Transform trs)
    {
        if (gemFlyList.Count > 0)
        {
            gemFlyList[0].Init(trs.position);
        }
        else
        {
            Instantiate(gemFly, transform).GetComponent<GemFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f), 0));
        }
    }
    /// <summary>
    /// Works like InitGem, for seeds, including the offset on new instances only.
    /// </summary>
    public void InitSeed(Transform trs)
    {
        if (seedFlyList.Count > 0)
        {
            seedFlyList[0].Init(trs.position);
        }
        else
        {
            Instantiate(seedFly, transform).GetComponent<SeedFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f), 0));
        }
    }
    /// <summary>
    /// Uses the same pooling for a flying box, and in reset state first advances mission 6 by one.
    /// </summary>
    public void InitBox(Transform trs)
    {
        if (stateGame == StateGame.reset)
        {
            CheckMission(6, 1);
        }
        if (boxFlyList.Count > 0)
        {
            boxFlyList[0].Init(trs.position);
        }
        else
        {
            Instantiate(boxFly, transform).GetComponent<BoxFly>().Init(trs.position);
        }
    }

    /// <summary>
    /// Shows a reset object with sprite spr at pos, reusing the first ResetObjControl in the list
    /// or instantiating resetObjFly; c is passed on to Init unchanged.
    /// </summary>
    public void InitResetObj(Sprite spr, Vector3 pos, bool c = false)
    {
        if (resetObjControls.Count > 0)
        {
            resetObjControls[0].Init(spr, pos, c);
        }
        else
        {
            Instantiate(resetObjFly, transform).GetComponent<ResetObjControl>().Init(spr, pos, c);
        }
    }

    /// <summary>
    /// Adds value to exp and levels up when exp reaches 40 * (2 * level - 1): 40 at level 1, 120 at
    /// level 2, 200 at level 3. On level-up exp restarts at 0, so a level 1 player at 38 who gains
    /// 5 ends at level 2 with 0 exp. Each level-up pays 15 Gem and 15 CashEarn.
    /// </summary>
    public void CollectExp(Transform trs, int value = 5)
    {
        // The integer Range excludes its upper bound, so rand is 4 and four exp sprites fly on
        // every call.
        int rand = UnityEngine.Random.Range(4, 5);
        dataConfig.exp += value;
        if (dataConfig.exp >= 40 * (2 * dataConfig.level - 1))
        {
            dataConfig.exp = 0;
            dataConfig.level = dataConfig.level + 1;
            uIControl.expControl.Change(dataConfig.level, 0);
            // Mission 0 advances once per level gained.
            CheckMission(0, 1);
            // The level-up banner is activated if hidden, or its notion1 animation is replayed if
            // it is already showing.
            if (!uIControl.levelUpObj.gameObject.activeSelf)
            {
                uIControl.levelUpObj.gameObject.SetActive(true);
            }
            else
            {
                uIControl.levelUpObj.Play("notion1");
            }
            audioControl.playerUpSource.Play();
            Gem += 15;
            CashEarn += 15;
        }
        else
        {
            uIControl.expControl.Change((float)(dataConfig.exp / (40 * (2 * dataConfig.level - 1))));
        }
        // Each exp sprite is placed up to 0.8 units from trs on x and y, whether it is pooled or
        // new.
        for (int i = 0; i < rand; i++)
        {
            if (expFlyList.Count > 0)
            {
                expFlyList[0].Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.8f, 0.8f), 0));
            }
            else
            {
                Instantiate(expFly, transform).GetComponent<ExpFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.8f, 0.8f), 0));
            }
        }
    }

    /// <summary>
    /// indexBox 0 draws any slot of the crop's current tier, so a repeat is possible and pays 3 Gem
    /// instead. Any other indexBox draws only from empty slots, so its pick is always new. Filling
    /// the last empty slot of a tier raises the crop's index by one and refreshes the matching
    /// ProductControl.
    /// </summary>
    public void OpenBoxNormal(int indexBox)
    {
        // prob lies between 0 and 100. Box 0 rolls about 45% common, 35% uncommon, 16% rare and 4%
        // legendary; other boxes roll 3%, 13%, 32% and about 52%. For example, prob 50.2 gives
        // uncommon from box 0 but legendary from any other box.
        float prob = UnityEngine.Random.Range(0, 100f);
        int indexZigg = 0, indexProdReward = 0;
        if (indexBox == 0)
        {
            if (prob <= 45)
            {
                // A random crop of the rolled rarity is picked, and GetIndexDataZigg maps its
                // idProduct to a position in dataConfig.dataZiggProducts.
                indexZigg = GetIndexDataZigg(listCommon[UnityEngine.Random.Range(0, listCommon.Count)].idProduct);
            }
            else if (prob <= 80)
            {
                indexZigg = GetIndexDataZigg(listUncommon[UnityEngine.Random.Range(0, listUncommon.Count)].idProduct);
            }
            else if (prob <= 96)
            {
                indexZigg = GetIndexDataZigg(listRare[UnityEngine.Random.Range(0, listRare.Count)].idProduct);
            }
            else
            {
                indexZigg = GetIndexDataZigg(listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)].idProduct);
            }
        }
        else
        {
            if (prob <= 3)
            {
                indexZigg = GetIndexDataZigg(listCommon[UnityEngine.Random.Range(0, listCommon.Count)].idProduct);
            }
            else if (prob <= 16)
            {
                indexZigg = GetIndexDataZigg(listUncommon[UnityEngine.Random.Range(0, listUncommon.Count)].idProduct);
            }
            else if (prob <= 48)
            {
                indexZigg = GetIndexDataZigg(listRare[UnityEngine.Random.Range(0, listRare.Count)].idProduct);
            }
            else
            {
                indexZigg = GetIndexDataZigg(listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)].idProduct);
            }
        }
        // listIndexBox is shared state, cleared before each open and then filled with the indexes
        // of empty slots.
        listIndexBox.Clear();
        // With the array sizes DataZiggProduct starts with, index 0 to 4 selects normal (4 slots),
        // Cu (4), silver (9), gold (9) and blue (16). From index 5 on, the default branch switches
        // between blue1 and blue.
        switch (dataConfig.dataZiggProducts[indexZigg].index)
        {
            case 0:
                if (indexBox == 0)
                {
                    indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].normal.Length);
                }
                else
                {
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].normal.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].normal[i] == 0)
                        {
                            listIndexBox.Add(i);
                        }
                    }
                    indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                }
                // A repeated slot pays only 3 Gem and 3 CashEarn and shows the duplicate reward.
                if (dataConfig.dataZiggProducts[indexZigg].normal[indexProdReward] == 1)
                {
                    Gem += 3;
                    CashEarn += 3;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                }
                else
                {
                    // A new piece marks its slot 1 and clears changeListProductZigg.
                    dataConfig.dataZiggProducts[indexZigg].normal[indexProdReward] = 1;
                    changeListProductZigg = false;
                    // If any slot of the tier is still empty, the single piece is shown and the
                    // method returns early, skipping the tier-up.
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].normal.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].normal[i] == 0)
                        {
                            uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                            return;
                        }
                    }
                    // A full normal set moves the crop to index 1 and removes its base product
                    // from listLock; no other tier-up touches listLock.
                    dataConfig.dataZiggProducts[indexZigg].index++;
                    if (listLock.Contains(GetBaseProduct(dataConfig.dataZiggProducts[indexZigg].idProduct)))
                    {
                        listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[indexZigg].idProduct));
                    }
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    // The loop stops at the first ProductControl whose baseProduct has this
                    // idProduct, which recomputes its boost value and profit before the per-second
                    // total is redrawn.
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                        {
                            productControl[i].changeBootsValue();
                            productControl[i].GetProfit();
                            ShowProfitsPerSeconds();
                            break;
                        }
                    }
                }
                break;
            // Follows the same flow as case 0 with the Cu array; a full set raises the index to 2.
            case 1:
                if (indexBox == 0)
                {
                    indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].Cu.Length);
                }
                else
                {
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].Cu.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].Cu[i] == 0)
                        {
                            listIndexBox.Add(i);
                        }
                    }
                    indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                }
                if (dataConfig.dataZiggProducts[indexZigg].Cu[indexProdReward] == 1)
                {
                    Gem += 3;
                    CashEarn += 3;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                }
                else
                {
                    dataConfig.dataZiggProducts[indexZigg].Cu[indexProdReward] = 1;
                    changeListProductZigg = false;
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].Cu.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].Cu[i] == 0)
                        {
                            uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                            return;
                        }
                    }
                    dataConfig.dataZiggProducts[indexZigg].index++;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                        {
                            productControl[i].changeBootsValue();
                            productControl[i].GetProfit();
                            ShowProfitsPerSeconds();
                            break;
                        }
                    }
                }
                break;
            // Follows the same flow with the silver array; a full set raises the index to 3.
            case 2:
                if (indexBox == 0)
                {
                    indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].silver.Length);
                }
                else
                {
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].silver.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].silver[i] == 0)
                        {
                            listIndexBox.Add(i);
                        }
                    }
                    indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                }
                if (dataConfig.dataZiggProducts[indexZigg].silver[indexProdReward] == 1)
                {
                    Gem += 3;
                    CashEarn += 3;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                }
                else
                {
                    dataConfig.dataZiggProducts[indexZigg].silver[indexProdReward] = 1;
                    changeListProductZigg = false;
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].silver.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].silver[i] == 0)
                        {
                            uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                            return;
                        }
                    }
                    dataConfig.dataZiggProducts[indexZigg].index++;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                        {
                            productControl[i].changeBootsValue();
                            productControl[i].GetProfit();
                            ShowProfitsPerSeconds();
                            break;
                        }
                    }
                }
                break;
            // Follows the same flow with the gold array; a full set raises the index to 4.
            case 3:
                if (indexBox == 0)
                {
                    indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].gold.Length);
                }
                else
                {
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].gold.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].gold[i] == 0)
                        {
                            listIndexBox.Add(i);
                        }
                    }
                    indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                }
                if (dataConfig.dataZiggProducts[indexZigg].gold[indexProdReward] == 1)
                {
                    Gem += 3;
                    CashEarn += 3;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                }
                else
                {
                    dataConfig.dataZiggProducts[indexZigg].gold[indexProdReward] = 1;
                    changeListProductZigg = false;
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].gold.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].gold[i] == 0)
                        {
                            uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                            return;
                        }
                    }
                    dataConfig.dataZiggProducts[indexZigg].index++;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                        {
                            productControl[i].changeBootsValue();
                            productControl[i].GetProfit();
                            ShowProfitsPerSeconds();
                            break;
                        }
                    }
                }
                break;
            // Follows the same flow with the blue array; a full set raises the index to 5.
            case 4:
                if (indexBox == 0)
                {
                    indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].blue.Length);
                }
                else
                {
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].blue[i] == 0)
                        {
                            listIndexBox.Add(i);
                        }
                    }
                    indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                }
                if (dataConfig.dataZiggProducts[indexZigg].blue[indexProdReward] == 1)
                {
                    Gem += 3;
                    CashEarn += 3;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                }
                else
                {
                    dataConfig.dataZiggProducts[indexZigg].blue[indexProdReward] = 1;
                    changeListProductZigg = false;
                    for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue.Length; i++)
                    {
                        if (dataConfig.dataZiggProducts[indexZigg].blue[i] == 0)
                        {
                            uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                            return;
                        }
                    }
                    // Index 5 next fills blue1, and this full blue array is emptied only after
                    // blue1 completes.
                    dataConfig.dataZiggProducts[indexZigg].index++;
                    uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                        {
                            productControl[i].changeBootsValue();
                            productControl[i].GetProfit();
                            ShowProfitsPerSeconds();
                            break;
                        }
                    }
                }
                break;
            // From index 5 on, odd indexes fill blue1 and even indexes fill blue: 5 uses blue1, 6
            // uses blue, 7 uses blue1, with no upper limit.
            default:
                if (dataConfig.dataZiggProducts[indexZigg].index % 2 == 1)
                {
                    if (indexBox == 0)
                    {
                        indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].blue1.Length);
                    }
                    else
                    {
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue1.Length; i++)
                        {
                            if (dataConfig.dataZiggProducts[indexZigg].blue1[i] == 0)
                            {
                                listIndexBox.Add(i);
                            }
                        }
                        indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                    }
                    if (dataConfig.dataZiggProducts[indexZigg].blue1[indexProdReward] == 1)
                    {
                        Gem += 3;
                        CashEarn += 3;
                        uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                    }
                    else
                    {
                        dataConfig.dataZiggProducts[indexZigg].blue1[indexProdReward] = 1;
                        changeListProductZigg = false;
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue1.Length; i++)
                        {
                            if (dataConfig.dataZiggProducts[indexZigg].blue1[i] == 0)
                            {
                                uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                                return;
                            }
                        }
                        // After a full blue1 set the index turns even, and blue is emptied so it
                        // can be collected again.
                        dataConfig.dataZiggProducts[indexZigg].index++;
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue.Length; i++)
                        {
                            dataConfig.dataZiggProducts[indexZigg].blue[i] = 0;
                        }
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                            {
                                productControl[i].changeBootsValue();
                                productControl[i].GetProfit();
                                ShowProfitsPerSeconds();
                                break;
                            }
                        }
                        // In this branch the reward panel is updated after the profit refresh,
                        // while cases 0 to 4 update it before.
                        uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    }
                }
                else
                {
                    if (indexBox == 0)
                    {
                        indexProdReward = UnityEngine.Random.Range(0, dataConfig.dataZiggProducts[indexZigg].blue.Length);
                    }
                    else
                    {
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue.Length; i++)
                        {
                            if (dataConfig.dataZiggProducts[indexZigg].blue[i] == 0)
                            {
                                listIndexBox.Add(i);
                            }
                        }
                        indexProdReward = listIndexBox[UnityEngine.Random.Range(0, listIndexBox.Count)];
                    }
                    if (dataConfig.dataZiggProducts[indexZigg].blue[indexProdReward] == 1)
                    {
                        Gem += 3;
                        CashEarn += 3;
                        uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, true, indexBox);
                    }
                    else
                    {
                        dataConfig.dataZiggProducts[indexZigg].blue[indexProdReward] = 1;
                        changeListProductZigg = false;
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue.Length; i++)
                        {
                            if (dataConfig.dataZiggProducts[indexZigg].blue[i] == 0)
                            {
                                uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, false, false, indexBox);
                                return;
                            }
                        }
                        // After a full blue set the index turns odd, and blue1 is emptied for the
                        // next round.
                        dataConfig.dataZiggProducts[indexZigg].index++;
                        for (int i = 0; i < dataConfig.dataZiggProducts[indexZigg].blue1.Length; i++)
                        {
                            dataConfig.dataZiggProducts[indexZigg].blue1[i] = 0;
                        }
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            if (productControl[i].baseProduct != null && productControl[i].baseProduct.idProduct == dataConfig.dataZiggProducts[indexZigg].idProduct)
                            {
                                productControl[i].changeBootsValue();
                                productControl[i].GetProfit();
                                ShowProfitsPerSeconds();
                                break;
                            }
                        }
                        uIControl.uiRewardedOpenBox.Change(dataConfig.dataZiggProducts[indexZigg], indexProdReward, true, false, indexBox);
                    }
                }
                break;
        }

    }
    /// <summary>
    /// Turns a string made by WriteTimestamp back into a DateTime through DateTime.FromBinary,
    /// which restores the Kind along with the ticks. Convert.ToInt64 reads null as 0, which gives
    /// DateTime.MinValue, and throws FormatException on non-numeric text.
    /// </summary>
    public DateTime ReadTimestamp(string timestamp)
    {
        return DateTime.FromBinary(Convert.ToInt64(timestamp));
    }
    /// <summary>
    /// Stores a DateTime as the decimal text of its ToBinary Int64, the format used for the boost
    /// end times in dataConfig.
    /// </summary>
    public string WriteTimestamp(DateTime time)
    {
        return time.ToBinary().ToString();
    }
    /// <summary>
    /// Seeds granted on reset equal floor(cube root of ProfitTotal times 0.1), doubled when
    /// dataConfig.x2Seed is set. ProfitTotal 8000 has cube root 20, which gives 2 seeds, or 4 when
    /// doubled; a ProfitTotal well under 1000 yields 0.
    /// </summary>
    private double GetSeedReset()
    {
        double value = Math.Floor(Math.Pow(ProfitTotal, 0.3333333333333333) * 0.1f) * (dataConfig.x2Seed ? 2 : 1);
        // Zero or negative results are returned as 0.
        if (value <= 0)
        {
            return 0;
        }
        return value;
    }
    /// <summary>
    /// Closes whatever is open. It leaves upgrade state through UpGradeButton, calls Close on each
    /// sale0Scripts to sale10Scripts reference that is set, and hides every listed panel that is
    /// showing.
    /// </summary>
    public void CloseAllPopUp()
    {
        if (stateGame == StateGame.upgrade)
        {
            UpGradeButton();
        }
        if (sale0Scripts != null)
        {
            sale0Scripts.Close();
        }
        if (sale1Scripts != null)
        {
            sale1Scripts.Close();
        }
        if (sale2Scripts != null)
        {
            sale2Scripts.Close();
        }
        if (sale3Scripts != null)
        {
            sale3Scripts.Close();
        }
        if (sale4Scripts != null)
        {
            sale4Scripts.Close();
        }
        if (sale5Scripts != null)
        {
            sale5Scripts.Close();
        }
        if (sale6Scripts != null)
        {
            sale6Scripts.Close();
        }
        if (sale7Scripts != null)
        {
            sale7Scripts.Close();
        }
        if (sale8Scripts != null)
        {
            sale8Scripts.Close();
        }
        if (sale9Scripts != null)
        {
            sale9Scripts.Close();
        }
        if (sale10Scripts != null)
        {
            sale10Scripts.Close();
        }
        if (uIControl.statsObj.activeSelf)
        {
            uIControl.statsObj.SetActive(false);
        }
        if (uIControl.dailyBonusObj.activeSelf)
        {
            uIControl.dailyBonusObj.SetActive(false);
        }
        if (uIControl.rainAskObj.activeInHierarchy)
        {
            uIControl.rainAskObj.SetActive(false);
        }
        if (uIControl.highObj.activeInHierarchy)
        {
            uIControl.highObj.SetActive(false);
        }
        if (uIControl.endHarvest.gameObject.activeInHierarchy)
        {
            // MoveCountHarvest is stopped as its panel is hidden, because the coroutine runs on
            // GameManager rather than on the panel.
            StopCoroutine("MoveCountHarvest");
            uIControl.endHarvest.gameObject.SetActive(false);
        }
        if (shop.activeInHierarchy)
        {
            shop.SetActive(false);
            // The upgrade red mark is cleared only when the shop itself was open.
            if (uIControl.redCheckUpgrade.activeSelf)
            {
                uIControl.redCheckUpgrade.SetActive(false);
            }
        }
        if (uIControl.confirmSeedObj.activeSelf)
        {
            uIControl.confirmSeedObj.SetActive(false);
        }
        if (uIControl.confirmGemObj.activeSelf)
        {
            uIControl.confirmGemObj.SetActive(false);
        }
        if (uIControl.thankIap.activeSelf)
        {
            uIControl.thankIap.SetActive(false);
        }
        if (uIControl.listProductZiggObj.activeInHierarchy)
        {
            uIControl.listProductZiggObj.SetActive(false);
        }
        if (uIControl.resetObj.activeInHierarchy)
        {
            uIControl.resetObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the main UI and the gameplay objects again only when the offline popup and the harvest
    /// end panel are hidden and every sale script reference is null; a reference that is still set
    /// counts as an open offer.
    /// </summary>
    public void EndReload()
    {
        if (!getOffline.gameObject.activeInHierarchy
            && !uIControl.endHarvest.gameObject.activeInHierarchy
            && sale0Scripts == null
            && sale1Scripts == null
            && sale2Scripts == null
            && sale3Scripts == null
            && sale4Scripts == null
            && sale5Scripts == null
            && sale6Scripts == null
            && sale7Scripts == null
            && sale8Scripts == null
            && sale9Scripts == null
            && sale10Scripts == null)
        {
            uIControl.obj.SetActive(true);
            uIControl.gameplayObj.SetActive(true);
        }
    }
}
