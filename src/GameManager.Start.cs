/*
 * Restores the game scene when it starts, then runs the tutorial and the end-of-harvest screen.
 * Start reads the saved config and ground data and picks which ThungRac entry is shown. It turns
 * saved end timestamps into running countdowns, credits offline earnings through each product
 * slot, and refreshes counters, audio, decorations and buttons. When isReset is false, earnings go
 * to the getOffline popup or straight to CloseGetOffLine. When it is true, the MoveCountHarvest
 * coroutine plays the harvest summary and ends in OutEndHarvest. CloseGetOffLine picks the
 * tutorial step from dataConfig.indexTur and chains buttonTur targets, each click pointing the
 * guide at the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Order matters here: time is worked out before the product slots use it, and the "trash"
    /// PlayerPrefs index is set before the ThungRac lookups that follow.
    /// </summary>
    private void Start()
    {
        // Offline seconds credited to producing slots; stays 0 when no lastTime is saved.
        double time = 0;
        // From tutorial step 6 onward one ThungRac entry is chosen. Precedence is trash2 (index
        // 1), then trash3 (index 2), then trash1 (index 0). Any lower-precedence variant still at
        // state 2 is set to 1, so only the chosen one keeps state 2, the state the decoration loop
        // later activates.
        if (dataConfig.indexTur > 5)
        {
            if (GetBaseDecoration("trash2").unlockDecoration == 2)
            {
                if (GetBaseDecoration("trash3").unlockDecoration == 2)
                {
                    GetBaseDecoration("trash3").unlockDecoration = 1;
                }
                if (GetBaseDecoration("trash1").unlockDecoration == 2)
                {
                    GetBaseDecoration("trash1").unlockDecoration = 1;
                }
                // The stored index is what every later ThungRac lookup in Start reads.
                PlayerPrefs.SetInt("trash", 1);
            }
            else if (GetBaseDecoration("trash3").unlockDecoration == 2)
            {
                if (GetBaseDecoration("trash1").unlockDecoration == 2)
                {
                    GetBaseDecoration("trash1").unlockDecoration = 1;
                }
                PlayerPrefs.SetInt("trash", 2);
            }
            else if (GetBaseDecoration("trash1").unlockDecoration == 2)
            {
                PlayerPrefs.SetInt("trash", 0);
            }
            // If none of the three variants is at state 2, the index stored earlier is reused;
            // PlayerPrefs.GetInt returns 0 for a key never written.
            ThungRac[PlayerPrefs.GetInt("trash")].gameObject.SetActive(true);
        }
        // Keeps the device screen from dimming while the game is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // When these members are properties, assigning each to itself passes its loaded value
        // through its setter once.
        Seed = Seed;
        PowerSeedBonus = PowerSeedBonus;
        // An empty lastTime skips this block, so nothing is credited for time away.
        if (listGroundData.lastTime != string.Empty)
        {
            var timeTemp = UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(listGroundData.lastTime));
            // Under 6 seconds counts as no absence, over 8 hours is capped at 28,800 seconds, and
            // anything between is used as is. Example: 3 hours away gives 10,800; 20 hours away
            // still gives 28,800.
            if (timeTemp.TotalSeconds < 6)
            {
                time = 0;
            }
            else if (timeTemp.TotalHours > 8)
            {
                time = 3600 * (8);
            }
            else
            {
                time = timeTemp.TotalSeconds;
            }
        }
        // Each boost below stores an end timestamp, and the remaining time is end minus now. More
        // than one second left restores the boost, its UI and multiplier, and starts its countdown
        // coroutine by name. Otherwise the span, UI and multiplier go back to off. An empty
        // timestamp skips the block and leaves the fields as they were.
        if (dataConfig.timeClound != string.Empty)
        {
            var timeTemp = ReadTimestamp(dataConfig.timeClound).Subtract(UnbiasedTime.Instance.Now());
            if (timeTemp.TotalSeconds > 1)
            {
                timeCountCloud = timeTemp;
                uIControl.rainCountObj.SetActive(true);
                uIControl.rainCountObjOnAsk.SetActive(true);
                // A saved scale of 0 becomes 2. The label reads x4 only for scale 4 and x2 for
                // every other value.
                if (dataConfig.scaleCloud == 0) dataConfig.scaleCloud = 2;
                scaleCloud = dataConfig.scaleCloud;
                if (dataConfig.scaleCloud != 4)
                    uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                else
                    uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                // Hours is only the 0–23 part of the span, so whole days are not shown in these
                // labels.
                uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                StartCoroutine("CountDownCloud");
                maybom.active = true;
                voiPhunNuoc.active = true;
            }
            else
            {
                // Expired: the multiplier returns to 1, both labels hide, and maybom and
                // voiPhunNuoc are switched off through their active flags.
                timeCountCloud = TimeSpan.Zero;
                uIControl.rainCountObj.SetActive(false);
                uIControl.rainCountObjOnAsk.SetActive(false);
                maybom.active = false;
                scaleCloud = 1;
                voiPhunNuoc.active = false;
            }
        }

        if (dataConfig.timeLoa != string.Empty)
        {
            var timeTemp = ReadTimestamp(dataConfig.timeLoa).Subtract(UnbiasedTime.Instance.Now());
            if (timeTemp.TotalSeconds > 1)
            {
                timeCountLoa = timeTemp;
                uIControl.loaCountObj.SetActive(true);
                uIControl.loaCountObjAsk.SetActive(true);
                // Same defaulting as the cloud boost, 0 becoming 2; loaTivi.loaBat follows whether
                // the boost is still running.
                if (dataConfig.scaleLoa == 0) dataConfig.scaleLoa = 2;
                scaleLoa = dataConfig.scaleLoa;
                loaTivi.loaBat = true;
                if (dataConfig.scaleLoa != 4)
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                else
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                StartCoroutine("CountDownLoa");
            }
            else
            {
                timeCountLoa = TimeSpan.Zero;
                uIControl.loaCountObj.SetActive(false);
                uIControl.loaCountObjAsk.SetActive(false);
                loaTivi.loaBat = false;

                scaleLoa = 1;
            }
        }
        if (dataConfig.timeAir != string.Empty)
        {
            var timeTemp = ReadTimestamp(dataConfig.timeAir).Subtract(UnbiasedTime.Instance.Now());
            Debug.Log(timeTemp.Seconds);
            if (timeTemp.TotalSeconds > 1)
            {
                timeCountAir = timeTemp;
                uIControl.AirCountObj.SetActive(true);
                uIControl.AirCountObjOnAsk.SetActive(true);
                // Unlike the other boosts, a saved scaleExp of 1 is promoted to 2. On expiry
                // scaleExp is written back as 1, so the saved value reads 1 while the boost is
                // off.
                if (dataConfig.scaleExp == 1) dataConfig.scaleExp = 2;
                scaleAir = dataConfig.scaleExp;

                uIControl.airTimeTxt.text = timeCountAir.Hours.ToString("00") + ":" + timeCountAir.Minutes.ToString("00") + ":" + timeCountAir.Seconds.ToString("00");
                uIControl.airTimeOnAskTxt.text = timeCountAir.Hours.ToString("00") + ":" + timeCountAir.Minutes.ToString("00") + ":" + timeCountAir.Seconds.ToString("00");
                StartCoroutine("CountDownAir");

            }
            else
            {
                timeCountAir = TimeSpan.Zero;
                uIControl.AirCountObj.SetActive(false);
                uIControl.AirCountObjOnAsk.SetActive(false);
                dataConfig.scaleExp = 1;

                scaleAir = 1;
            }
        }
        if (dataConfig.timeRainBow != string.Empty)
        {
            var temp = ReadTimestamp(dataConfig.timeRainBow).Subtract(UnbiasedTime.Instance.Now());
            if (temp.TotalSeconds > 1)
            {
                timeCountRainBow = temp;
                // Uses whole TotalHours instead of Hours, so 1 day 6 hours left shows 30:00:00
                // rather than 06:00:00.
                uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
                StartCoroutine("CountDownRainBow");
                if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                {
                    uIControl.txtTimeRainBow.gameObject.SetActive(true);
                }
                // While the rainbow runs, its multiplier is fixed at 3 whatever was saved.
                scaleRainbow = 3;
                rainbowObj.SetActive(true);
            }
            else
            {
                // Expired: the label is hidden whether or not it was active, and the multiplier
                // drops to 1.
                timeCountRainBow = TimeSpan.Zero;
                if (uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                {
                    uIControl.txtTimeRainBow.gameObject.SetActive(false);
                }
                uIControl.txtTimeRainBow.gameObject.SetActive(false);
                scaleRainbow = 1;
                rainbowObj.SetActive(false);
            }
        }
        if (dataConfig.timeThungRac != string.Empty)
        {
            var temp = ReadTimestamp(dataConfig.timeThungRac).Subtract(UnbiasedTime.Instance.Now());
            if (temp.TotalSeconds > 1)
            {
                timeCountThungRac = temp;
                uIControl.timeThungRactxt.gameObject.SetActive(true);
                // While running, the chosen ThungRac entry plays "Idle ko rac"; after expiry it
                // plays "Idle". Both branches set the animator's type parameter to 1.
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle ko rac");
                ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" + timeCountThungRac.Minutes.ToString("00") + ":" + timeCountThungRac.Seconds.ToString("00");
                StartCoroutine("CountDownThungRac");
            }
            else
            {
                timeCountThungRac = TimeSpan.Zero;
                uIControl.timeThungRactxt.gameObject.SetActive(false);
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle");
                ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
            }
        }

        // Buttons left enabled in the scene are hidden again if the tutorial has not reached them:
        // rain and loa below step 6, high below step 8. Tutorial step 5 turns rain and loa back on
        // when it finishes.
        if (uIControl.btnRainObj.activeSelf)
        {
            if (dataConfig.indexTur < 6)
            {
                uIControl.btnRainObj.SetActive(false);
                uIControl.btnLoaObj.SetActive(false);
            }
        }
        if (uIControl.btnHighObj.activeSelf)
        {
            if (dataConfig.indexTur < 8)
            {
                uIControl.btnHighObj.SetActive(false);
            }
        }

        // Started on both the reset and non-reset paths.
        StartCoroutine("CountTimeOnline");
        if (!isReset)
        {
            double d = 0;
            // Slots with a level above 0 get their product id and the offline seconds times
            // xOfflineProfit, and the value their Init returns is summed into d. Empty slots get
            // only their index. Example: 3,600 s with xOfflineProfit 2 passes 7,200 to each
            // producing slot. productControl and positionGround are indexed in step with
            // listGroundData.data.
            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                if (listGroundData.data[i].levelProduct > 0)
                {
                    d += productControl[i].Init(listGroundData.data[i].idProduct, time * dataConfig.xOfflineProfit);
                }
                else
                {
                    productControl[i].Init(i);
                }
                productControl[i].transform.position = positionGround[i].position;
            }
            // Positive earnings hide the gameplay UI and all popups, then hand the total to
            // getOffline.
            if (d > 0)
            {

                uIControl.gameplayObj.SetActive(false);
                uIControl.obj.SetActive(false);
                CloseAllPopUp();
                getOffline.Init(d);
                // d is added to both offline totals, and both launch counters rise only on this
                // path.
                dataConfig.timeOffline += d;
                listGroundData.timeOffline += d;
                dataConfig.countStartTime++;
                listGroundData.timeOpen++;
                LogEventOpenGame();
                // The tutorial starts now only if the offline popup did not end up active.
                if (!getOffline.gameObject.activeSelf)
                {
                    showTutorial();
                }
            }
            else
            {
                // Nothing earned: CallSale(true) is tried first. CloseGetOffLine runs the tutorial
                // step at once only when CallSale returns false and the offline popup is not
                // showing.
                if (!CallSale(true) && !getOffline.gameObject.activeSelf)
                {
                    CloseGetOffLine();
                }
            }
        }
        else
        {
            // Reset path: every slot starts empty, and the summary for season countReset is shown.
            // MoveCountHarvest animates the percentage and then calls OutEndHarvest, which stops
            // phaogiay again.
            phaogiay.Play();
            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                productControl[i].Init(i);
                productControl[i].transform.position = positionGround[i].position;
            }
            uIControl.endHarvest.gameObject.SetActive(true);
            uIControl.txtCountHarvest.text = "Harvest Season #" + dataConfig.countReset;
            uIControl.txtScaleHarvest.text = "0%";
            uIControl.gameplayObj.SetActive(true);
            StartCoroutine("MoveCountHarvest");
        }
        checkUpgradeSeed = null;
        checkUpgradeGold = null;
        CheckUpgrade();

        // Counts products with index 1 or more, but golden or vip products count only from index
        // 2. Example: a golden entry at index 1 adds nothing, at index 2 adds one; a common entry
        // at index 1 adds one.
        countProductUnlock = 0;
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].index >= 1)
            {
                if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden") || GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == Quality.vip)
                {
                    if (dataConfig.dataZiggProducts[i].index > 1)
                    {
                        CountProductUnlock++;
                    }

                }
                else
                {
                    CountProductUnlock++;
                }
            }
        }

        // Profit takes the ground data's saved profit; the following self-assignments push current
        // values through their setters when those members are properties.
        Profit = listGroundData.profit;
        ProfitTotal = ProfitTotal;
        CountProductUnlock = CountProductUnlock;
        Gem = Gem;
        CountFreeBox = CountFreeBox;
        CountGoldBox = CountGoldBox;

        Instance.ShowProfitsPerSeconds();


        // Volumes saved under "mussic" and "sound", defaulting to 1 when never saved.
        audioControl.ChangeMusic(PlayerPrefs.GetFloat("mussic", 1));
        audioControl.ChangeSound(PlayerPrefs.GetFloat("sound", 1));


        // The fly and reset-object lists start empty on every scene start.
        listIndexBox = new List<int>();
        boxFlyList = new List<BoxFly>();
        coinFlyList = new List<CoinFly>();
        expFlyList = new List<ExpFly>();
        gemFlyList = new List<GemFly>();
        seedFlyList = new List<SeedFly>();
        resetObjControls = new List<ResetObjControl>();

        audioControl.OpenBgGame();
        audioControl.OpenBgStart();
        CheckRedDaily();

        // Bar fill is exp divided by 40 × (2 × level − 1). Example: level 3 needs 200, so exp 50
        // fills 0.25.
        uIControl.expControl.Change(dataConfig.level, (float)(dataConfig.exp / (40 * (2 * dataConfig.level - 1))));
        CheckActiveReset();
        // The mission button appears once indexOpenLastGround reaches 6.
        if (dataConfig.indexOpenLastGround >= 6)
        {
            uIControl.btnMissionObj.SetActive(true);
        }
        else
        {
            uIControl.btnMissionObj.SetActive(false);
        }
        CheckDailyMission();
        CheckRainbow();
        // Each notification whose PlayerPrefs flag is nonzero is cancelled by the same key; flags
        // never written read as 0 and are skipped.
        if (PlayerPrefs.GetInt("dailyBonus") != 0)
        {
            CancelNoti("dailyBonus");


        }
        if (PlayerPrefs.GetInt("8tieng") != 0)
        {

            CancelNoti("8tieng");
        }
        if (PlayerPrefs.GetInt("24tieng") != 0)
        {

            CancelNoti("24tieng");
        }
        if (PlayerPrefs.GetInt("48tieng") != 0)
        {
            CancelNoti("48tieng");
        }
        // Writes the default trash index only when the key is missing, after the lookups above
        // have already read it.
        if (!PlayerPrefs.HasKey("trash"))
        {
            PlayerPrefs.SetInt("trash", 0);
        }
        // Remaining sale window, ending two hours after timeShowSale. Example: shown 30 minutes
        // ago leaves 1:30:00; shown 3 hours ago gives minus one hour.
        timeSale = ReadTimestamp(dataConfig.timeShowSale).Add(new TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
        // Each decoration object is looked up by its GameObject name and shown only at unlock
        // state 2, otherwise hidden.
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            var item = GetBaseDecoration(listGameObjectDecoration[i].name);
            if (item.unlockDecoration == 2)
            {
                listGameObjectDecoration[i].SetActive(true);
                // A decoration whose id contains "tuong" hides the tuong object.
                if (item.id.Contains("tuong"))
                {
                    tuong.SetActive(false);
                }
                // Below step 5, ThungRac[0] is hidden whenever any decoration is at state 2, after
                // the ThungRac activation at the top of Start.
                if (dataConfig.indexTur < 5)
                {
                    ThungRac[0].gameObject.SetActive(false);
                }
                // x2Seed is only set to true here; nothing in Start clears it.
                if (item.id == "car2")
                {
                    dataConfig.x2Seed = true;
                }
            }
            else
            {
                listGameObjectDecoration[i].SetActive(false);
            }
        }

        // Shown once plant_unlock reaches 9 while any of the four buy-all flags is still false;
        // nothing here hides it.
        if (!dataConfig.buyAllCommon || !dataConfig.buyAllvip || !dataConfig.buyAllUncommon || !dataConfig.buyGolden)
        {
            if (dataConfig.plant_unlock >= 9)
            {
                uIControl.vipOfferbtn.SetActive(true);
            }
        }
        // The sale button appears after at least one reset.
        if (dataConfig.countReset > 0)
        {
            uIControl.saleBt.gameObject.SetActive(true);
        }
        if (dataConfig.indexTur >= 10)
        {
            uIControl.btnRank.SetActive(true);
        }

    }
    /// <summary>
    /// Called by name through Invoke a few seconds after the hand pointer is shown, so renaming it
    /// breaks those calls.
    /// </summary>
    void hidehandMoveObj()
    {
        uIControl.handMoveObj.SetActive(false);
    }
    /// <summary>
    /// Start calls this when nothing was earned offline. It sets isCloseOffline, then sets up the
    /// step matching indexTur. buttonTur.Init(target, action) is used as a chain: each action does
    /// the current step and re-inits buttonTur on the next target. Steps 13 and above match no case
    /// and show no guide.
    /// </summary>
    public void CloseGetOffLine()
    {
        showTutorial();
        isCloseOffline = true;
        switch (dataConfig.indexTur)
        {
            // Step 0: if ground 0 is empty, guide to it, unlock it, then pick the first product.
            // After that, or directly when ground 0 already holds a product, show the swipe hint
            // on ground 0 and hide the hand after 4 or 1 seconds. indexTur is not advanced here.
            case 0:
                if (listGroundData.data[0].idProduct == string.Empty)
                {
                    uIControl.buttonTur.Init(positionGround[0], () =>
                    {
                        productControl[0].OnClickLock();
                        uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                        {
                            uIControl.animNV1.Play("out");
                            choseProductControl.itemChoseProducts[0].ClickMe();
                            audioControl.misionSource.Play();
                            uIControl.handMoveObj.SetActive(true);
                            uIControl.handMoveObj.transform.position = positionGround[0].position;
                            uIControl.animNV1.Play("in");
                            uIControl.txtTut.text = "The plant will generate money for you, all you have to do is swipe.";
                            Invoke("hidehandMoveObj", 4);
                        });
                    });
                }
                else
                {
                    audioControl.misionSource.Play();
                    uIControl.handMoveObj.SetActive(true);
                    uIControl.handMoveObj.transform.position = positionGround[0].position;
                    uIControl.animNV1.Play("in");
                    uIControl.txtTut.text = "The plant will generate money for you, all you have to do is swipe.";
                    Invoke("hidehandMoveObj", 1);
                }
                break;
            // Step 1 guides to the upgrade button. The click upgrades once, shows the upgrade hint
            // and hides the hand after 2 seconds, without advancing indexTur.
            case 1:

                // Mirrors the pointer child horizontally while it points at the upgrade button;
                // scale 1 is restored on the click.
                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                {
                    uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                    UpGradeButton();
                    uIControl.animNV1.Play("in");
                    uIControl.txtTut.text = "Upgrade your crop to increase profit, tap or hold to upgrade.";
                    uIControl.handMoveObj.SetActive(true);
                    uIControl.handMoveObj.transform.position = positionGround[0].position;
                    Invoke("hidehandMoveObj", 2);
                });
                break;
            // With ground 1 empty, the guide appears only when profit is strictly above
            // priceUnlock[1]. Picking the product grants 500 but leaves indexTur at 2, so the next
            // call takes the upgrade branch. With ground 1 filled, the player upgrades and changes
            // upgrade type, then indexTur becomes 3.
            case 2:
                if (listGroundData.data[1].idProduct == string.Empty)
                {
                    if (listGroundData.profit > priceUnlock[1])
                    {
                        uIControl.animNV1.Play("in");
                        uIControl.txtTut.text = "Now keep on harvest and advance to your next crop.";
                        audioControl.misionSource.Play();
                        uIControl.buttonTur.Init(positionGround[1], () =>
                        {
                            productControl[1].OnClickLock();
                            uIControl.animNV1.Play("out");
                            uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                            {
                                choseProductControl.itemChoseProducts[0].ClickMe();
                                audioControl.misionSource.Play();
                                listGroundData.profit += 500;
                                uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                                uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                            });
                        });
                    }
                }
                else
                {
                    uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                    uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                    {
                        uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                        UpGradeButton();
                        uIControl.buttonTur.Init(uIControl.upgradeTypeTxt.transform, () =>
                        {
                            ChangeTypeUpgrade();
                            uIControl.handMoveObj.SetActive(true);
                            uIControl.handMoveObj.transform.position = positionGround[1].position;
                            Invoke("hidehandMoveObj", 1);
                            dataConfig.indexTur = 3;

                            StartCoroutine(runInitCoin());
                            uIControl.txtTut.text = "Oh! You have just compieted your quest and received 500 gold should be easy to get 1000 gold now!";
                            uIControl.animNV1.Play("out");
                            StartCoroutine(hideGameObject(uIControl.animNV1));
                        });
                    });
                }
                break;
            // Repeats the upgrade walk-through only while ground 1 is below level 10; this step
            // does not set indexTur itself.
            case 3:
                if (listGroundData.data[1].levelProduct < 10)
                {

                    uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                    uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                    {
                        uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                        UpGradeButton();
                        uIControl.buttonTur.Init(uIControl.upgradeTypeTxt.transform, () =>
                        {
                            ChangeTypeUpgrade();
                            uIControl.handMoveObj.SetActive(true);
                            uIControl.handMoveObj.transform.position = positionGround[1].position;
                            Invoke("hidehandMoveObj", 1);
                            StartCoroutine(runInitCoin());
                            uIControl.txtTut.text = "Oh! You have just compieted your quest and received 500 gold should be easy to get 1000 gold now!";
                            uIControl.animNV1.Play("out");
                            StartCoroutine(hideGameObject(uIControl.animNV1));
                        });
                    });
                }
                break;
            // Needs at least 720 profit and ground 2 empty; finishing grants 500 and moves to step
            // 5.
            case 4:

                if (listGroundData.profit >= 720 && listGroundData.data[2].idProduct == string.Empty)
                {
                    uIControl.buttonTur.Init(positionGround[2], () =>
                    {
                        productControl[2].OnClickLock();
                        uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                        {
                            choseProductControl.itemChoseProducts[0].ClickMe();
                            audioControl.misionSource.Play();
                            listGroundData.profit += 500;
                            uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                            dataConfig.indexTur = 5;
                        });
                    });
                }
                break;
            // At 1,000 profit, reveals the gem, zigg, profit-per-second, seed, box and shop UI,
            // then leads into shop tab 0 to buy itemShopNormal[0]. Finishing grants 40,000, shows
            // the rain and loa buttons, and moves to step 6.
            case 5:
                if (listGroundData.profit >= 1000)
                {
                    uIControl.uiGem.SetActive(true);
                    uIControl.uiZigg.SetActive(true);
                    uIControl.uiProfitPerSecond.SetActive(true);
                    uIControl.uiSeed.SetActive(true);
                    uIControl.btnBox.SetActive(true);
                    uIControl.btnShopItem.SetActive(true);
                    uIControl.animNV2.Play("in");
                    uIControl.txtTut2.text = "This is Shop you can upgrade your reseach here.";
                    uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                    {
                        OpenShop(0);
                        // Turning the text off and on makes Unity run its disable and enable
                        // callbacks again before the new message is set.
                        uIControl.txtTut2.gameObject.SetActive(false);
                        uIControl.txtTut2.gameObject.SetActive(true);
                        uIControl.txtTut2.text = "Buy the automatic research so your plant with automatically generate money without stopping.";
                        uIControl.buttonTur.Init(itemShopNormal[0].transform, () =>
                        {
                            audioControl.misionSource.Play();
                            itemShopNormal[0].Buy();
                            dataConfig.indexTur = 6;
                            uIControl.btnRainObj.SetActive(true);
                            uIControl.btnLoaObj.SetActive(true);
                            listGroundData.profit += 40000;
                            uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                        });
                    });
                }
                break;
            // Needs 42,000 profit and ground 3 empty; grants 500,000 and moves to step 7.
            case 6:
                if (listGroundData.profit >= 42000 && listGroundData.data[3].idProduct == string.Empty)
                {
                    uIControl.buttonTur.Init(positionGround[3], () =>
                    {
                        productControl[3].OnClickLock();
                        uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                        {
                            choseProductControl.itemChoseProducts[0].ClickMe();
                            audioControl.misionSource.Play();
                            listGroundData.profit += 500000;
                            uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                            dataConfig.indexTur = 7;
                        });
                    });
                }
                break;
            // At 500,000 profit, the first tap runs RainClick. The second tap, on txtBtnPump,
            // calls EndShowAdsRain, grants 20,000,000, sets step 8 and calls RainClick again.
            case 7:
                if (listGroundData.profit >= 500000)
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
                            EndShowAdsRain();
                            dataConfig.indexTur = 8;
                            listGroundData.profit += 20000000;
                            uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                            StartCoroutine(runInitCoin());
                            uIControl.txtTut2.text = "There you have it, this will help get 100k, gold much easier.";
                            RainClick();
                        });
                    });
                }
                break;
            // Needs 21,000,000 profit and ground 4 empty; grants 50,000,000 and moves to step 9.
            case 8:
                if (listGroundData.profit >= 21000000 && listGroundData.data[4].idProduct == string.Empty)
                {
                    uIControl.buttonTur.Init(positionGround[4], () =>
                    {
                        productControl[4].OnClickLock();
                        uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                        {
                            choseProductControl.itemChoseProducts[0].ClickMe();
                            audioControl.misionSource.Play();
                            listGroundData.profit += 50000000;
                            uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                            StartCoroutine(runInitCoin());
                            dataConfig.indexTur = 9;
                        });
                    });
                }
                break;
            // Profit must be strictly above 50,000,000. Same two-tap pattern as step 7, using
            // LoaClick and EndShowAdsLoa; grants 1,500,000,000 and moves to step 10.
            case 9:
                if (listGroundData.profit > 50000000)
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
                            listGroundData.profit += 1500000000;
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
            // Runs only when ground 5 already holds a product. The guide points at the reset
            // button, ResetObj runs and three buttons appear; then btnFree triggers HarvestNow and
            // step 11.
            case 10:
                if (listGroundData.data[5].idProduct != string.Empty)
                {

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
                }
                break;

            // Any positive profit leads into shop tab 0 to buy itemShopNormal[1]. The shop is
            // opened again after step 12 is set.
            case 11:
                if (listGroundData.profit > 0)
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
            // No condition: points at btnHighObj, which Start shows only from step 8. The tap
            // grants 20,000,000, sets step 13 and calls CallToHigh.
            case 12:
                uIControl.txtTut2.text = "The Light will double your harvest profits.";
                uIControl.buttonTur.Init(uIControl.btnHighObj.transform, () =>
                {
                    uIControl.animNV2.Play("out");
                    audioControl.misionSource.Play();
                    listGroundData.profit += 20000000;
                    uIControl.ProfitTxt.text = GetTextUnit(listGroundData.profit);
                    uIControl.ProfitinShopTxt.text = GetTextUnit(listGroundData.profit);
                    dataConfig.indexTur = 13;
                    CallToHigh();

                });
                break;
        }

    }
    /// <summary>
    /// Closes the harvest summary: stops phaogiay, plays "popuoout" and restores the gameplay UI.
    /// An xOfflineProfit of 2, 3 or 5 also shows decoration 27, 28 or 29; any other value shows
    /// none.
    /// </summary>
    public void OutEndHarvest()
    {
        phaogiay.Stop();
        uIControl.endHarvest.Play("popuoout");
        uIControl.gameplayObj.SetActive(true);
        uIControl.obj.SetActive(true);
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
    /// <summary>
    /// After a 0.6 s pause, counts the summary percentage from 0 up to Seed × 2 over 60
    /// fixed-update steps, then waits 0.2 s and closes the summary.
    /// </summary>
    IEnumerator MoveCountHarvest()
    {
        uIControl.txtScaleHarvest.text = "0%";
        yield return new WaitForSeconds(0.6f);
        double txtScaleHarvest = 0;
        for (int i = 0; i < 60; i++)
        {
            yield return new WaitForFixedUpdate();
            // Each step adds one sixtieth of the target. Example: Seed 30 adds 1 per step and ends
            // at 60%.
            txtScaleHarvest += (Seed * 2 / 60);
            uIControl.txtScaleHarvest.text = GetTextUnit(txtScaleHarvest) + "%";
            // Each step also calls InitSeed on the third child of the label's parent.
            InitSeed(uIControl.txtScaleHarvest.transform.parent.GetChild(2));
        }
        // Writes the exact target at the end, so the label does not rest on the sum of the
        // per-step adds.
        uIControl.txtScaleHarvest.text = GetTextUnit(Seed * 2) + "%";
        yield return new WaitForSeconds(0.2f);
        OutEndHarvest();
    }
}
