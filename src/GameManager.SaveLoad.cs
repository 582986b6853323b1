/*
 * Stores the farm's two save records, ListGroundData and DataConfig, as JSON strings in
 * PlayerPrefs and rebuilds or migrates them at startup. Awake either builds fresh records or loads
 * the saved ones and aligns them with the current baseProducts and baseDecoration arrays, then
 * sorts products into rarity lists. Pausing or quitting writes both records with a last-seen
 * timestamp and queues four reminder notifications. Resuming cancels those reminders and, from the
 * second resume on, turns stored expiry timestamps back into running countdowns and credits
 * offline earnings. UnlockGround adds the shop entries for a newly opened ground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// The true branch saves progress and queues reminders. The false branch restores timers and
    /// pays offline profit.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (listGroundData != null)
            {
                // The last-seen time is stamped before serializing, so the saved JSON holds the
                // moment of leaving. The resume branch measures time away from this value.
                listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
                PlayerPrefs.SetString("data", JsonUtility.ToJson(listGroundData));
            }
            if (dataConfig != null)
            {
                PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
            }
            LogUserProPerties();
            // The delay runs to the next local midnight: tomorrow's date at 00:00 minus now. For
            // example, at 21:30 the delay is 2 h 30 min. The three calls below use fixed delays of
            // 8, 24 and 48 hours.
            CallNoti(new DateTime(UnbiasedTime.Instance.Now().AddDays(1).Year, UnbiasedTime.Instance.Now().AddDays(1).Month, UnbiasedTime.Instance.Now().AddDays(1).Day, 0, 0, 0)
                        .Subtract(UnbiasedTime.Instance.Now()),
                    "New day has come, come and get your Reward for bigger Prize", "dailyBonus");
            CallNoti(new TimeSpan(8, 00, 0),
                   "Your Bud Farm is missing you,comback and say \"Hi\"", "8tieng");
            CallNoti(new TimeSpan(24, 00, 0),
            "Your Bud farm has full of Coins, come and collect all of it", "24tieng");
            CallNoti(new TimeSpan(48, 00, 0),
            "Someting happen with your Bud farm? They need you help!!!", "48tieng");
        }
        else
        {
            // The first unpause call in a session only sets firstTimeOn. All restore and
            // offline-profit work below runs from the second unpause onward.
            if (firstTimeOn == false)
            {
                firstTimeOn = true;
            }
            else
            {
                // When ShowAds is true, the resume is consumed by the else branch, which resets
                // the flag and leaves timers and offline profit untouched.
                if (ShowAds == false)
                {
                    // This only runs when a cloud boost is both saved and counting in memory. The
                    // remaining time is recomputed from the stored expiry instead of trusting the
                    // paused coroutine.
                    if (dataConfig.timeClound != string.Empty && timeCountCloud != TimeSpan.Zero)
                    {
                        // Stopping by name before restarting keeps a single CountDownCloud
                        // coroutine running. A string-started coroutine can only be stopped with
                        // the same string.
                        StopCoroutine("CountDownCloud");
                        TimeSpan tempTimeCountCloud = ReadTimestamp(dataConfig.timeClound).Subtract(UnbiasedTime.Instance.Now());
                        // Remaining time must exceed one second to count as still active. A result
                        // at or below one second, including a negative one after expiry, takes the
                        // else branch and clears the boost.
                        if (tempTimeCountCloud.TotalSeconds > 1)
                        {
                            timeCountCloud = tempTimeCountCloud;
                            uIControl.rainCountObj.SetActive(true);
                            uIControl.rainCountObjOnAsk.SetActive(true);
                            // A saved scale of 0 is treated as the default multiplier 2. The label
                            // shows "x4" only for a scale of exactly 4 and "x2" for any other
                            // value.
                            if (dataConfig.scaleCloud == 0)
                            {
                                dataConfig.scaleCloud = 2;
                            }
                            scaleCloud = dataConfig.scaleCloud;
                            if (dataConfig.scaleCloud != 4)
                            {
                                uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                            }
                            else
                            {
                                uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                            }
                            // Hours is the hour component of the TimeSpan, so the text is
                            // HH:MM:SS. For example, 1 h 5 min 9 s shows 01:05:09.
                            uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                            uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                            StartCoroutine("CountDownCloud");
                            maybom.active = true;
                            voiPhunNuoc.active = true;
                        }
                        else
                        {
                            timeCountCloud = TimeSpan.Zero;
                            uIControl.rainCountObj.SetActive(false);
                            uIControl.rainCountObjOnAsk.SetActive(false);
                            scaleCloud = 1;
                            maybom.active = false;
                            voiPhunNuoc.active = false;
                        }
                    }

                    // Follows the same pattern as the cloud block, keyed on timeLoa and
                    // timeCountLoa. While the boost lasts, loaTivi.loaBat is set to true; on
                    // expiry it is set to false.
                    if (dataConfig.timeLoa != string.Empty && timeCountLoa != TimeSpan.Zero)
                    {
                        StopCoroutine("CountDownLoa");
                        TimeSpan tempTimeCountLoa = ReadTimestamp(dataConfig.timeLoa).Subtract(UnbiasedTime.Instance.Now());
                        if (tempTimeCountLoa.TotalSeconds > 1)
                        {
                            timeCountLoa = tempTimeCountLoa;
                            uIControl.loaCountObj.SetActive(true);
                            uIControl.loaCountObjAsk.SetActive(true);
                            if (dataConfig.scaleLoa == 0)
                            {
                                dataConfig.scaleLoa = 2;
                            }
                            scaleLoa = dataConfig.scaleLoa;
                            uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                            if (dataConfig.scaleLoa != 4)
                            {
                                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                            }
                            else
                            {
                                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                            }
                            uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                            StartCoroutine("CountDownLoa");
                            loaTivi.loaBat = true;
                        }
                        else
                        {
                            timeCountLoa = TimeSpan.Zero;
                            uIControl.loaCountObj.SetActive(false);
                            uIControl.loaCountObjAsk.SetActive(false);
                            scaleLoa = 1;
                            loaTivi.loaBat = false;
                        }
                    }

                    // Follows the same pattern for the Air boost, with two differences. The
                    // multiplier comes from dataConfig.scaleExp, and a saved value of 1 (not 0) is
                    // promoted to 2. On expiry, scaleExp is written back to 1 in the save as well
                    // as at runtime.
                    if (dataConfig.timeAir != string.Empty && timeCountAir != TimeSpan.Zero)
                    {
                        StopCoroutine("CountDownAir");
                        TimeSpan tempTimeCountAir = ReadTimestamp(dataConfig.timeAir).Subtract(UnbiasedTime.Instance.Now());
                        if (tempTimeCountAir.TotalSeconds > 1)
                        {
                            timeCountAir = tempTimeCountAir;
                            uIControl.AirCountObj.SetActive(true);
                            uIControl.AirCountObjOnAsk.SetActive(true);
                            if (dataConfig.scaleExp == 1)
                            {
                                dataConfig.scaleExp = 2;
                            }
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
                            dieuhoa.active = false;
                        }
                    }

                    // Unlike the three blocks above, this check does not require an in-memory
                    // count, so it runs whenever a rainbow expiry is stored.
                    if (dataConfig.timeRainBow != string.Empty)
                    {
                        TimeSpan tempTimeCountRainBow = ReadTimestamp(dataConfig.timeRainBow).Subtract(UnbiasedTime.Instance.Now());
                        if (tempTimeCountRainBow.TotalSeconds > 1)
                        {
                            timeCountRainBow = tempTimeCountRainBow;

                            // The hour field uses whole TotalHours, so spans over a day keep
                            // counting up. For example, 25 h 30 min shows 25:30:00.
                            uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
                            StartCoroutine("CountDownRainBow");

                            if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                            {
                                uIControl.txtTimeRainBow.gameObject.SetActive(true);
                            }
                            // While the rainbow is active, scaleRainbow is 3. On expiry it drops
                            // back to 1.
                            scaleRainbow = 3;
                            rainbowObj.SetActive(true);
                        }
                        else
                        {
                            timeCountRainBow = TimeSpan.Zero;
                            uIControl.txtTimeRainBow.gameObject.SetActive(false);
                            if (uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                            {
                                uIControl.txtTimeRainBow.gameObject.SetActive(false);
                            }
                            scaleRainbow = 1;
                            rainbowObj.SetActive(false);
                        }
                    }
                    // The trash-bin object is chosen by the integer under the "trash" PlayerPrefs
                    // key. GetInt returns 0 when that key is absent, so the first ThungRac entry
                    // is used by default.
                    if (dataConfig.timeThungRac != string.Empty)
                    {
                        TimeSpan tempTimeCountThungRac = ReadTimestamp(dataConfig.timeThungRac).Subtract(UnbiasedTime.Instance.Now());
                        if (tempTimeCountThungRac.TotalSeconds > 1)
                        {
                            timeCountThungRac = tempTimeCountThungRac;
                            uIControl.timeThungRactxt.gameObject.SetActive(true);
                            // The animation depends on the timer: "Idle ko rac" plays while it
                            // runs, and "Idle" plays in the else branch once it has expired.
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle ko rac");
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                            Debug.Log(1);

                            uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" + timeCountThungRac.Minutes.ToString("00") + ":" + timeCountThungRac.Seconds.ToString("00");
                            StartCoroutine("CountDownThungRac");
                        }
                        else
                        {
                            timeCountThungRac = TimeSpan.Zero;
                            uIControl.timeThungRactxt.gameObject.SetActive(false);
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle");
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                            Debug.Log(2);
                        }
                    }
                    // Time away is taken from lastTime and clamped. Under 60 s gives 0, over 8 h
                    // is capped at 28800 s, and anything in between is used as is. For example, 3
                    // h away gives 10800 s, and 10 h away gives 28800 s.
                    double timeOutGame = 0;
                    if (listGroundData.lastTime != string.Empty)
                    {
                        TimeSpan tempTimeOutGame = UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(listGroundData.lastTime));
                        if (tempTimeOutGame.TotalSeconds < 60)
                        {
                            timeOutGame = 0;
                        }
                        else if (tempTimeOutGame.TotalHours > 8)
                        {
                            timeOutGame = 28800;
                        }
                        else
                        {
                            timeOutGame = tempTimeOutGame.TotalSeconds;
                        }
                    }
                    // No offline profit is paid while stateGame is reset or high. In upgrade
                    // state, UpGradeButton is called first, before any earnings are computed.
                    if (timeOutGame > 0 && stateGame != StateGame.reset && stateGame != StateGame.high)
                    {
                        if (stateGame == StateGame.upgrade)
                        {
                            UpGradeButton();
                        }
                        // lastTime moves to now so that a later resume measures only the new
                        // absence and does not pay the same interval twice.
                        listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
                        double coinOffline = 0;
                        // listGroundData.data and productControl are walked with one index, so
                        // entry i of each must describe the same ground. Only grounds with
                        // levelProduct above 0 earn.
                        for (int i = 0; i < listGroundData.data.Count; i++)
                        {
                            if (listGroundData.data[i].levelProduct > 0)
                            {
                                // The seconds passed in are scaled by xOfflineProfit. For example,
                                // 10800 s with xOfflineProfit 2 sends 21600 s to
                                // SetProfitAfterTime, which returns the coins that ground adds.
                                coinOffline += productControl[i].SetProfitAfterTime(timeOutGame * dataConfig.xOfflineProfit);
                            }
                        }
                        // The gameplay UI is hidden, open popups are closed and getOffline is
                        // started only when there is something to collect. The coin total is added
                        // to timeOffline in both records, and the open counters are incremented.
                        if (coinOffline > 0)
                        {
                            uIControl.gameplayObj.SetActive(false);
                            uIControl.obj.SetActive(false);
                            CloseAllPopUp();
                            getOffline.Init(coinOffline);
                            dataConfig.timeOffline += coinOffline;
                            listGroundData.timeOffline += coinOffline;
                            dataConfig.countStartTime++;
                            listGroundData.timeOpen++;
                            LogEventOpenGame();
                        }
                    }
                }
                else
                {
                    ShowAds = false;
                }
            }
            // Each reminder key is passed to CancelNoti only when PlayerPrefs holds a nonzero
            // integer under that key.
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
        }
    }

    /// <summary>
    /// Repeats the pause-time save and reminder queueing, so closing the app leaves the same saved
    /// state and notifications as sending it to the background.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (listGroundData != null)
        {
            listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
            PlayerPrefs.SetString("data", JsonUtility.ToJson(listGroundData));
        }
        if (dataConfig != null)
        {
            PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
        }
        LogUserProPerties();
        CallNoti(new DateTime(UnbiasedTime.Instance.Now().AddDays(1).Year, UnbiasedTime.Instance.Now().AddDays(1).Month, UnbiasedTime.Instance.Now().AddDays(1).Day, 0, 0, 0)
                .Subtract(UnbiasedTime.Instance.Now()),
            "New day has come, come and get your Reward for bigger Prize", "dailyBonus");
        CallNoti(new TimeSpan(8, 00, 0),
               "Your Bud Farm is missing you,comback and say \"Hi\"", "8tieng");
        CallNoti(new TimeSpan(24, 00, 0),
        "Your Bud farm has full of Coins, come and collect all of it", "24tieng");
        CallNoti(new TimeSpan(48, 00, 0),
        "Someting happen with your Bud farm? They need you help!!!", "48tieng");
    }


    /// <summary>
    /// Only productControl entries from index 5 upward are checked. The first one with a
    /// baseProduct shows the reset button and animXe, then returns. For example, with eight entries
    /// and only slot 6 filled, the button shows.
    /// </summary>
    public void CheckActiveReset()
    {
        for (int i = 5; i < productControl.Length; i++)
        {
            if (productControl[i].baseProduct != null)
            {
                // Oto(0) plays only when the button goes from hidden to shown, so repeated calls
                // while it is visible stay silent.
                if (uIControl.btnResetObj.activeSelf == false)
                {
                    uIControl.btnResetObj.SetActive(true);
                    animXe.gameObject.SetActive(true);
                    audioControl.Oto(0);
                }
                return;
            }
        }
        // Reached only when no entry from index 5 onward holds a baseProduct. In that case, both
        // the button and animXe are hidden.
        uIControl.btnResetObj.SetActive(false);
        animXe.gameObject.SetActive(false);
    }

    /// <summary>
    /// The offline-earnings path uses these values: reset and high block earnings, and upgrade
    /// triggers UpGradeButton before earnings are paid. Awake sets normal.
    /// </summary>
    public enum StateGame
    {
        normal,
        ziggProduct,
        upgrade,
        reset,
        high,
    }

    public enum StateUpgrade
    {
        one,
        ten,
        max
    }

    /// <summary>
    /// Awake must run before any resume or quit handling, because those paths read listGroundData,
    /// dataConfig and the rarity lists that this method builds.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 50;
        // The background sprite is chosen from the current UTC hour. bgDem is used from 15:00 UTC
        // onward, and bgNgay is used before that.
        if (DateTime.UtcNow.Hour >= 15)
        {
            bg.GetComponent<SpriteRenderer>().sprite = bgDem;
        }
        else
        {
            bg.GetComponent<SpriteRenderer>().sprite = bgNgay;
        }

        ShowAds = false;

        // On a first install the current indexUpdate is stored and no popup appears. Later
        // launches show popupUpdateGame once whenever the stored value is lower, then store the
        // new value. For example, a stored 3 against an indexUpdate of 4 shows the popup.
        if (!PlayerPrefs.HasKey("GameVersion"))
        {
            PlayerPrefs.SetInt("GameVersion", takeData.Instance.indexUpdate);
        }
        else
        {
            int i = PlayerPrefs.GetInt("GameVersion", 0);
            if (i < takeData.Instance.indexUpdate)
            {
                popupUpdateGame.SetActive(true);
                PlayerPrefs.SetInt("GameVersion", takeData.Instance.indexUpdate);
            }
        }


        stateGame = StateGame.normal;
        stateUpgrade = StateUpgrade.one;

        // An empty "data" string means no ground save exists, so the gold and seed shop lists are
        // generated from the base item definitions.
        if (PlayerPrefs.GetString("data") == string.Empty)
        {

            listGroundData = new ListGroundData();
            listGroundData.maxIndexScaleAllProfit = 6;
            // Eleven scale-all-profit entries are built. Entries 0 to 4 copy the fixed start
            // arrays. Entries 5 to 10 price geometrically: entry 7, for example, costs basePrice ×
            // scaleValue², with value level[2] and index 2.
            for (int i = 0; i < 11; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemScaleAllProfit.idTypeItem;
                itemList.state = BaseItem.State.gold;

                if (i < 5)
                {
                    itemList.price = baseItemScaleAllProfit.startlevelPrice[i];
                    itemList.value = baseItemScaleAllProfit.startlevelValueItem[i];
                }
                else
                {

                    itemList.price = baseItemScaleAllProfit.basePrice * Math.Pow(baseItemScaleAllProfit.scaleValue, i - 5);
                    itemList.value = baseItemScaleAllProfit.level[i - 5];
                    itemList.index = i - 5;
                }

                listGroundData.structItemList.Add(itemList);
            }

            for (int i = 0; i < baseItemCutAllTime.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemCutAllTime.idTypeItem;
                itemList.state = BaseItem.State.gold;
                itemList.index = i;
                itemList.price = baseItemCutAllTime.startlevelPrice[i];
                itemList.value = baseItemCutAllTime.startlevelValueItem[i];
                listGroundData.structItemList.Add(itemList);
            }

            for (int i = 0; i < baseItemPowerSeed.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemPowerSeed.idTypeItem;
                itemList.state = BaseItem.State.gold;
                itemList.index = i;
                itemList.price = baseItemPowerSeed.startlevelPrice[i];
                itemList.value = baseItemPowerSeed.startlevelValueItem[i];
                listGroundData.structItemList.Add(itemList);
            }

            // List.Sort with no comparer relies on StructItemList's own ordering and would throw
            // if that type defined none.
            listGroundData.structItemList.Sort();



            //Khoil tao seed
            listGroundData.maxIndexScaleAllProfitSeed = 10;
            // Eleven seed entries are built. Entry 0 copies the start arrays. Entries 1 to 10 take
            // value level[i-1] and a price exponent that jumps by one from i = 7. For example, i =
            // 6 uses scaleValue⁵, while i = 7 uses scaleValue⁷.
            for (int i = 0; i < 11; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseScaleAllProfitsSeed.idTypeItem;
                itemList.state = BaseItem.State.seed;

                if (i < 1)
                {
                    itemList.price = baseScaleAllProfitsSeed.startlevelPrice[i];
                    itemList.value = baseScaleAllProfitsSeed.startlevelValueItem[i];
                }
                else
                {

                    if ((i - 1) % 13 < 6)
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i - 1));
                    }
                    else if ((i - 1) % 13 >= 6 && (i - 1) % 13 < 10)
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i));
                    }
                    else
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i + 1));
                    }

                    itemList.value = baseScaleAllProfitsSeed.level[i - 1];
                    itemList.index = i - 1;
                }

                listGroundData.itemSeedList.Add(itemList);
            }

            for (int i = 0; i < basePowerSeedSeed.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = basePowerSeedSeed.idTypeItem;
                itemList.state = BaseItem.State.seed;
                itemList.index = i;
                itemList.price = basePowerSeedSeed.startlevelPrice[i];
                itemList.value = basePowerSeedSeed.startlevelValueItem[i];
                listGroundData.itemSeedList.Add(itemList);
            }

            listGroundData.itemSeedList.Sort();
        }
        else
        {
            // After loading, any ground whose idProduct no longer matches a base product is given
            // the id of baseProducts[i × 8]. For example, ground 1 gets baseProducts[8].
            listGroundData = JsonUtility.FromJson<ListGroundData>(PlayerPrefs.GetString("data"));
            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                if (GetBaseProduct(listGroundData.data[i].idProduct) == null)
                {
                    listGroundData.data[i].idProduct = baseProducts[i * 8].idProduct;
                }
            }
        }



        // A fresh config stamps all four expiry times with now. On a later resume their remaining
        // time computes to one second or less, so the expired branches apply.
        if (PlayerPrefs.GetString("dataconfig") == string.Empty)
        {
            dataConfig = new DataConfig();
            dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeRainBow = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeThungRac = WriteTimestamp(UnbiasedTime.Instance.Now());
            // One DataZiggProduct is created per base product, in the same order, with index 0.
            // The rarity pass below depends on this position-for-position match.
            for (int i = 0; i < baseProducts.Length; i++)
            {
                DataZiggProduct ziggProducts = new DataZiggProduct();
                ziggProducts.idProduct = baseProducts[i].idProduct;
                ziggProducts.index = 0;
                dataConfig.dataZiggProducts.Add(ziggProducts);
            }
            for (int i = 0; i < baseDecoration.Length; i++)
            {
                ListDecoration listDecoration = new ListDecoration();
                listDecoration.id = baseDecoration[i].id;
                listDecoration.index = baseDecoration[i].index;
                listDecoration.nameDecoration = baseDecoration[i].nameDecoration;
                listDecoration.priceDecoration = baseDecoration[i].priceDecoration;
                // A decoration's unlock value comes from a PlayerPrefs integer keyed by its id
                // when one exists, otherwise from its base definition.
                if (PlayerPrefs.HasKey(baseDecoration[i].id))
                {
                    listDecoration.unlockDecoration = PlayerPrefs.GetInt(baseDecoration[i].id);
                }
                else
                {
                    listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                }
                dataConfig.listDecoration.Add(listDecoration);
            }
        }
        else
        {
            dataConfig = JsonUtility.FromJson<DataConfig>(PlayerPrefs.GetString("dataconfig"));
            // Only decorations past the saved count are appended. This assumes new decorations
            // were added at the end of baseDecoration, so existing entries keep their positions.
            if (dataConfig.listDecoration.Count < baseDecoration.Length)
            {
                for (int i = dataConfig.listDecoration.Count; i < baseDecoration.Length; i++)
                {
                    ListDecoration listDecoration = new ListDecoration();
                    listDecoration.id = baseDecoration[i].id;
                    listDecoration.index = baseDecoration[i].index;
                    listDecoration.nameDecoration = baseDecoration[i].nameDecoration;
                    listDecoration.priceDecoration = baseDecoration[i].priceDecoration;
                    // The two trash ids read their unlock values from the UnlockTrash3 and
                    // UnlockTrash2 keys, as written in these branches, rather than from a key
                    // named by their own id.
                    if (baseDecoration[i].id == "trash2")
                    {
                        if (PlayerPrefs.HasKey("UnlockTrash3"))
                        {
                            listDecoration.unlockDecoration = PlayerPrefs.GetInt("UnlockTrash3");
                        }
                        else
                        {
                            listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                        }
                    }
                    else if (baseDecoration[i].id == "trash3")
                    {
                        if (PlayerPrefs.HasKey("UnlockTrash2"))
                        {
                            listDecoration.unlockDecoration = PlayerPrefs.GetInt("UnlockTrash2");
                        }
                        else
                        {
                            listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                        }
                    }
                    else if (PlayerPrefs.HasKey(baseDecoration[i].id))
                    {
                        listDecoration.unlockDecoration = PlayerPrefs.GetInt(baseDecoration[i].id);
                    }
                    else
                    {
                        listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                    }
                    // With x5Offline set, a newly appended dronex5 entry is forced to unlock value
                    // 2, whatever the PlayerPrefs or base data says.
                    if (dataConfig.x5Offline && listDecoration.id == "dronex5")
                    {
                        listDecoration.unlockDecoration = 2;
                    }
                    dataConfig.listDecoration.Add(listDecoration);
                    Debug.Log(6);
                }
            }
            // When the counts differ, the list is rebuilt in baseProducts order. Saved progress is
            // reused by id, and new entries are created for products without a match. For example,
            // three saved entries against four base products yield four entries, one of them new.
            if (baseProducts.Length != dataConfig.dataZiggProducts.Count)
            {
                List<DataZiggProduct> tempList = new List<DataZiggProduct>();
                for (int i = 0; i < baseProducts.Length; i++)
                {
                    if (GetDataZigg(baseProducts[i].idProduct) != null)
                    {
                        tempList.Add(GetDataZigg(baseProducts[i].idProduct));
                    }
                    else
                    {
                        DataZiggProduct ziggProducts = new DataZiggProduct();
                        ziggProducts.idProduct = baseProducts[i].idProduct;
                        tempList.Add(ziggProducts);
                    }
                }
                dataConfig.dataZiggProducts.Clear();
                dataConfig.dataZiggProducts = tempList;
            }
            else
            {
                // With equal counts, ids are overwritten by position, so saved progress stays tied
                // to the slot, not to the old id.
                for (int i = 0; i < baseProducts.Length; i++)
                {
                    if (baseProducts[i].idProduct != dataConfig.dataZiggProducts[i].idProduct)
                    {
                        dataConfig.dataZiggProducts[i].idProduct = baseProducts[i].idProduct;
                    }
                }
            }
            // A save holding exactly three missions gets three more. Slot 3 uses base mission 101
            // and slots 4 and 5 use 102. Each is added before CreateMission(j), so index j exists
            // when CreateMission runs.
            if (dataConfig.listMission.Count == 3)
            {
                for (int j = 3; j < 6; j++)
                {
                    ListMission listMission = new ListMission();
                    if (j == 3)
                    {
                        listMission.baseMission = 101;
                    }
                    else if (j == 4 || j == 5)
                    {
                        listMission.baseMission = 102;
                    }
                    Instance.dataConfig.listMission.Add(listMission);
                    Instance.CreateMission(j);
                }
            }
        }


        // The lists are rebuilt each Awake. A product goes to listLock when its zigg index is 0,
        // with the rare and vip adjustments below.
        listCommon = new List<BaseProduct>();
        listUncommon = new List<BaseProduct>();
        listRare = new List<BaseProduct>();
        listLegendary = new List<BaseProduct>();
        listVip = new List<BaseProduct>();
        listLock = new List<BaseProduct>();
        int goldenCount = 0;
        int vipCount = 0;
        for (int i = 0; i < baseProducts.Length; i++)
        {
            // dataConfig.dataZiggProducts[i] is read by the same index as baseProducts[i], which
            // the resync above keeps aligned in length and order.
            switch (baseProducts[i].qualityItem)
            {
                case Quality.common:
                    listCommon.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case Quality.uncommon:
                    listUncommon.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case Quality.rare:
                    listRare.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                        else if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden") && dataConfig.dataZiggProducts[i].index == 1)
                        {
                            if (dataConfig.dataZiggProducts[i].normal[0] == 1 && dataConfig.dataZiggProducts[i].normal[1] == 1 && dataConfig.dataZiggProducts[i].normal[2] == 1 && dataConfig.dataZiggProducts[i].normal[3] == 1)
                            {
                                dataConfig.dataZiggProducts[i].index = 1;
                            }
                            else
                            {
                                dataConfig.dataZiggProducts[i].index = 0;
                                listLock.Add(baseProducts[i]);
                            }
                        }
                        // With buyGolden set, every golden product below index 2 is raised to 2.
                        // Without it, golden products already at 2 or more are counted toward the
                        // threshold checked after the loop.
                        if (dataConfig.buyGolden)
                        {
                            if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden") && dataConfig.dataZiggProducts[i].index < 2)
                            {
                                dataConfig.dataZiggProducts[i].index = 2;
                            }
                        }
                        else
                        {
                            if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden") && dataConfig.dataZiggProducts[i].index >= 2)
                            {
                                goldenCount++;
                            }
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case Quality.legendary:
                    listLegendary.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case Quality.vip:
                    listVip.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        // For vip products, index 1 is reset to 0. buyAllvip then raises any index
                        // below 2 to 2. Without buyAllvip, entries at 2 or more are counted.
                        if (dataConfig.dataZiggProducts[i].index == 1)
                        {
                            dataConfig.dataZiggProducts[i].index = 0;
                        }

                        if (dataConfig.buyAllvip)
                        {
                            if (dataConfig.dataZiggProducts[i].index < 2)
                            {
                                dataConfig.dataZiggProducts[i].index = 2;
                            }
                        }
                        else
                        {
                            if (dataConfig.dataZiggProducts[i].index >= 2)
                            {
                                vipCount++;
                            }
                        }
                    }
                    else
                    {
                        if (dataConfig.dataZiggProducts[i].index < 2)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    break;
            }
        }
        // Nine or more owned golden products, or nine or more owned vip products, set the matching
        // purchase flag. Once set, the loop raises the rest of that group on later launches.
        if (goldenCount >= 9)
        {
            dataConfig.buyGolden = true;
        }
        if (vipCount >= 9)
        {
            dataConfig.buyAllvip = true;
        }
    }
    /// <summary>
    /// Appends the gold and seed shop entries for ground index. index must be valid for every
    /// startlevel array used here and for the baseItemScale1Profit and baseupgradeProfit arrays.
    /// Nothing checks for an earlier unlock, so a second call for the same index appends a second
    /// set.
    /// </summary>
    public void UnlockGround(int index)
    {
        StructItemList itemList = new StructItemList();

        itemList.idItem = baseItemAuto.idTypeItem;
        itemList.state = BaseItem.State.gold;
        itemList.index = index;
        itemList.price = baseItemAuto.startlevelPrice[index];
        itemList.value = baseItemAuto.startlevelValueItem[index];
        listGroundData.structItemList.Add(itemList);

        StructItemList itemList1 = new StructItemList();
        itemList1.idItem = baseItemSaleUpgrade.idTypeItem;
        itemList1.state = BaseItem.State.gold;
        // For this item, index is the ground's start value truncated to an integer, not the ground
        // number itself.
        itemList1.index = (int)baseItemSaleUpgrade.startlevelValueItem[index];
        itemList1.price = baseItemSaleUpgrade.startlevelPrice[index];
        itemList1.value = baseItemSaleUpgrade.startlevelValueItem[index];
        listGroundData.structItemList.Add(itemList1);

        // One entry is created per level, priced basePrice × scaleValueⁱ. For example, a basePrice
        // of 100 with a scaleValue of 2 gives 100, 200 and 400. One extra entry from
        // startlevelPrice[0] follows.
        for (int i = 0; i < baseItemScale1Profit[index].level.Length; i++)
        {
            StructItemList itemList2 = new StructItemList();
            itemList2.idItem = baseItemScale1Profit[index].idTypeItem;
            itemList2.state = BaseItem.State.gold;
            itemList2.index = index;
            itemList2.price = baseItemScale1Profit[index].basePrice * Math.Pow(baseItemScale1Profit[index].scaleValue, i);
            itemList2.value = baseItemScale1Profit[index].level[i];
            listGroundData.structItemList.Add(itemList2);
        }

        StructItemList itemList3 = new StructItemList();
        itemList3.idItem = baseItemScale1Profit[index].idTypeItem;
        itemList3.state = BaseItem.State.gold;
        itemList3.index = index;
        itemList3.price = baseItemScale1Profit[index].startlevelPrice[0];
        itemList3.value = baseItemScale1Profit[index].startlevelValueItem[0];
        listGroundData.structItemList.Add(itemList3);
        listGroundData.structItemList.Sort();

        StructItemList itemList4 = new StructItemList();

        itemList4.idItem = baseSaleUpgradeSeed.idTypeItem;
        itemList4.state = BaseItem.State.seed;
        itemList4.index = (int)baseSaleUpgradeSeed.startlevelValueItem[index];
        itemList4.price = baseSaleUpgradeSeed.startlevelPrice[index];
        itemList4.value = baseSaleUpgradeSeed.startlevelValueItem[index];
        listGroundData.itemSeedList.Add(itemList4);

        // Only x31 entries whose start value, truncated to an integer, equals index are added,
        // each with value 3. Zero, one or several entries can match.
        for (int i = 0; i < basex31Profits.startlevelPrice.Length; i++)
        {
            if ((int)basex31Profits.startlevelValueItem[i] == index)
            {
                StructItemList itemList5 = new StructItemList();
                itemList5.idItem = basex31Profits.idTypeItem;
                itemList5.state = BaseItem.State.seed;
                itemList5.index = (int)basex31Profits.startlevelValueItem[i];
                itemList5.price = basex31Profits.startlevelPrice[i];
                itemList5.value = 3;
                listGroundData.itemSeedList.Add(itemList5);
            }
        }

        for (int i = 0; i < baseupgradeProfit[index].startlevelPrice.Length; i++)
        {
            StructItemList itemList6 = new StructItemList();
            itemList6.idItem = baseupgradeProfit[index].idTypeItem;
            itemList6.state = BaseItem.State.seed;
            itemList6.index = i;
            itemList6.price = baseupgradeProfit[index].startlevelPrice[i];
            itemList6.value = baseupgradeProfit[index].startlevelValueItem[i];
            listGroundData.itemSeedList.Add(itemList6);
        }

        // Both lists are re-sorted after appending, so new entries take their ordered places
        // before CheckUpgrade runs.
        listGroundData.itemSeedList.Sort();

        CheckUpgrade();
    }
}
