/*
 * Handles the menu panels, analytics events, leaderboard requests, local notifications and the
 * timed sale offer for the partial GameManager. Menu handlers switch panels together with the
 * product animations, and save the volume sliders to PlayerPrefs. Each analytics method first
 * refreshes the user properties, then logs one Firebase event built from dataConfig and
 * listGroundData counters. Leaderboard coroutines post the player's stats, or fetch ranking JSON
 * into dataConfig, from the address that Fbcontrol.Instance.GetId returns. CallSale rerolls the
 * sale type at most every two hours, shows the sale button, and can create and start the matching
 * sale prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.SimpleAndroidNotifications;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    #region UI

    /// <summary>
    /// Each opening advances the shared AdsControl counter; once it reaches 35, every later call
    /// requests an ad, and this method never resets the counter. The sliders are filled from the
    /// same PlayerPrefs keys that ChangeMusic and ChangeSound write, and both default to 1.
    /// </summary>
    public void OpenFeedBack()
    {
        AdsControl.Instance.indexAds++;
        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }

        audioControl.OpenButtonNormal();
        uIControl.panelFeedBack.SetActive(true);
        uIControl.musicSlider.value = PlayerPrefs.GetFloat("mussic", 1f);
        uIControl.soundSlider.value = PlayerPrefs.GetFloat("sound", 1f);

        ChangeActiveAnimationProduct(false);

        uIControl.obj.SetActive(false);
        uIControl.gameplayObj.SetActive(false);
    }

    /// <summary>
    /// Reverses OpenFeedBack by hiding the panel and restoring the main objects and the product
    /// animations; CloseExitGame and CloseSetting do the same for their own panels.
    /// </summary>
    public void CloseFeedBack()
    {
        uIControl.panelFeedBack.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();

        uIControl.gameplayObj.SetActive(true);
    }

    public void CloseExitGame()
    {
        uIControl.panelExitGame.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();
        uIControl.gameplayObj.SetActive(true);
    }

    public void CloseSetting()
    {
        uIControl.settingObj.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();
        uIControl.gameplayObj.SetActive(true);
    }

    public void ChangeSound()
    {
        // The value is saved under the key OpenFeedBack reads, and then applied to the audio
        // controller.
        PlayerPrefs.SetFloat("sound", uIControl.soundSlider.value);
        audioControl.ChangeSound(uIControl.soundSlider.value);
    }

    public void ChangeMusic()
    {
        // The key "mussic" must match the one read in OpenFeedBack; if only one of them changes,
        // the slider falls back to 1 on the next open.
        PlayerPrefs.SetFloat("mussic", uIControl.musicSlider.value);
        audioControl.ChangeMusic(uIControl.musicSlider.value);
    }

    #endregion

    #region Event Report


    /// <summary>
    /// Adds one second to both online-time counters for as long as the coroutine runs. dataConfig
    /// and listGroundData each keep their own tally: LogEventReset reports the listGroundData one
    /// and LogEventIAP the dataConfig one.
    /// </summary>
    private IEnumerator CountTimeOnline()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            dataConfig.timeOnline++;
            listGroundData.timeOnline++;
        }
    }

    /// <summary>
    /// Level and reset count come from dataConfig, while the play time and ad counters come from
    /// listGroundData. Reset calls this after ReloadControl has loaded, so it reports the
    /// listGroundData values present after the reload.
    /// </summary>
    public void LogEventReset()
    {
        // User properties are refreshed first, so the event is tagged with the current level,
        // reset count and cash totals; every log method below does the same.
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("player_level", dataConfig.level.ToString()),
            new Parameter("played_time", listGroundData.timeOpen.ToString()),
            new Parameter("time_reset", dataConfig.countReset.ToString()),
            new Parameter("total_ads_view", listGroundData.countAds.ToString()),
            new Parameter("play_online_time", listGroundData.timeOnline.ToString()),
            new Parameter("play_offline_time", listGroundData.timeOffline.ToString()),
        };

        FirebaseAnalytics.LogEvent(
            "reset", lstPara
        );
    }

    public void LogEventCash(String type)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("type", type),
        };

        FirebaseAnalytics.LogEvent(
            "cash_in_game", lstPara
        );
    }

    public void LogEventAds(String status, String type)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("status", status),
            new Parameter("type", type)
        };

        FirebaseAnalytics.LogEvent(
            "ads", lstPara
        );
    }

    /// <summary>
    /// Reads online and offline time from dataConfig rather than listGroundData, unlike
    /// LogEventReset.
    /// </summary>
    public void LogEventIAP(String id)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("iap_type", id),
            new Parameter("play_online_time", dataConfig.timeOnline.ToString()),
            new Parameter("play_offline_time", dataConfig.timeOffline.ToString())
        };

        FirebaseAnalytics.LogEvent(
            "iap", lstPara
        );
    }

    /// <summary>
    /// The event name is also used as the first parameter name; id and name are passed through
    /// unchanged.
    /// </summary>
    public void LogEventClickButtonSale(String id, String name)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("Click_Button_sale", id),
            new Parameter("Test_icon", name)
        };

        FirebaseAnalytics.LogEvent(
            "Click_Button_sale", lstPara
        );
    }

    public void LogEventClickTabItem(string id)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("id", id)
        };

        FirebaseAnalytics.LogEvent(
            "Item_Tab", lstPara
        );
    }

    public void LogEventClickTabIap(string id)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("id", id)
        };

        FirebaseAnalytics.LogEvent(
            "IAP_Tab", lstPara
        );
    }

    public void LogEventClickTabCash(string id, string status)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("id", id),
            new Parameter("status", status)
        };

        FirebaseAnalytics.LogEvent(
            "Cash_Tab", lstPara
        );
    }

    public void LogEventBuyDecoration(string id)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("name", id)
        };

        FirebaseAnalytics.LogEvent(
            "Buy_Decoration", lstPara
        );
    }

    public void LogEventPlant(string id)
    {
        LogUserProPerties();
        Parameter[] lstPara =
        {
            new Parameter("name", id)
        };

        FirebaseAnalytics.LogEvent(
            "Unlock_Plant", lstPara
        );
    }

    /// <summary>
    /// plant_unlock is recounted only after logging, so the unlock_plant property sent here still
    /// holds the previous count; the next logged event carries the new one.
    /// </summary>
    public void LogEventOpenGame()
    {
        LogUserProPerties();
        FirebaseAnalytics.LogEvent(
            "open_game"
        );
        checkUnlockPlant();
    }

    /// <summary>
    /// Counts the entries of dataZiggProducts that count as unlocked under a quality rule: vip or
    /// higher needs an index above 1, and any lower quality needs a nonzero index. Example: a vip
    /// product at index 1 plus a lower-quality product at index 1 give a count of 1.
    /// </summary>
    public void checkUnlockPlant()
    {
        // Zeroed first so that repeated calls recount instead of adding to the old total.
        dataConfig.plant_unlock = 0;
        for (var i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem >= Quality.vip)
            {
                if (dataConfig.dataZiggProducts[i].index > 1)
                {
                    dataConfig.plant_unlock++;
                }
            }
            else
            {
                if (dataConfig.dataZiggProducts[i].index != 0)
                {
                    dataConfig.plant_unlock++;
                }
            }
        }
    }

    /// <summary>
    /// Every value is turned into a string; setting a property that already exists replaces its
    /// value.
    /// </summary>
    public void LogUserProPerties()
    {
        FirebaseAnalytics.SetUserProperty("player_level", dataConfig.level.ToString());
        FirebaseAnalytics.SetUserProperty("reset_time", dataConfig.countReset.ToString());
        FirebaseAnalytics.SetUserProperty("click_sale", dataConfig.countClickSale.ToString());
        FirebaseAnalytics.SetUserProperty("iap_time", dataConfig.countIap.ToString());
        FirebaseAnalytics.SetUserProperty("start_time", dataConfig.countStartTime.ToString());
        FirebaseAnalytics.SetUserProperty("play_online_time", dataConfig.timeOnline.ToString());
        FirebaseAnalytics.SetUserProperty("play_offline_time", dataConfig.timeOffline.ToString());

        FirebaseAnalytics.SetUserProperty("tur_step", dataConfig.indexTur.ToString());
        FirebaseAnalytics.SetUserProperty("cash_purchase", CashPurchase.ToString());
        FirebaseAnalytics.SetUserProperty("cash_earn", CashEarn.ToString());
        FirebaseAnalytics.SetUserProperty("cash_spend", CashSpend.ToString());

        FirebaseAnalytics.SetUserProperty("unlock_plant", dataConfig.plant_unlock.ToString());
    }

    /// <summary>
    /// Posts only when Fbcontrol reports a login. The caller's _cash and _dollar go into the
    /// request, while level, exp, unlocked plants, resets and seeds come from dataConfig.
    /// </summary>
    public void LogEventTop(double _cash, double _dollar)
    {
        if (Fbcontrol.Instance.CheckLogin())
        {
            StartCoroutine(pushDataUser(dataConfig.level, dataConfig.exp, _cash, _dollar, dataConfig.plant_unlock,
                dataConfig.countReset, dataConfig.seed));
        }
    }


    /// <summary>
    /// Builds a form from the player's stats and posts it to GetId plus "putdatauser"; the response
    /// is awaited but never read.
    /// </summary>
    IEnumerator pushDataUser(double level, double exp, double cash, double dollar, int crops_unlock, double resetTime,
        double seeds)
    {
        string idLink = Fbcontrol.Instance.GetId;
        WWWForm formData = new WWWForm();

        formData.AddField("facebook_id", Fbcontrol.Instance.UserId);
        formData.AddField("user_name", Fbcontrol.Instance.DisplayUserName);
        formData.AddField("star", exp.ToString());
        // The firstPush flag is stored before the request is sent. Only the first call on this
        // device reports the total CashSpend, even if that request fails; later calls report the
        // cash amount passed in.
        if (PlayerPrefs.GetInt("firstPush", 0) == 0)
        {
            PlayerPrefs.SetInt("firstPush", 1);
            formData.AddField("cash", CashSpend.ToString());
        }
        else
        {
            formData.AddField("cash", cash.ToString());
        }

        formData.AddField("level", level.ToString());
        formData.AddField("tree", crops_unlock.ToString());
        formData.AddField("resettime", resetTime.ToString());
        formData.AddField("seed", seeds.ToString());
        formData.AddField("dollar", dollar.ToString());
        formData.AddField("country", PlayerPrefs.GetString("country"));

        byte[] rawData = formData.data;
        // Disposing the WWW after the yield releases the request once it has finished.
        using (WWW www = new WWW(idLink + "putdatauser", rawData))
        {
            yield return www;
        }
    }

    #endregion

    #region Top

    /// <summary>
    /// The rank panel opens at once. With a login, current stats are posted and both rankings are
    /// fetched; without one, the login flow starts.
    /// </summary>
    public void LoginFB()
    {
        panelRank.SetActive(true);
        if (Fbcontrol.Instance.CheckLogin())
        {
            LogEventTop(0, 0);
            GetDataTopNormal();
            GetDataTopIAP();
        }
        else
        {
            LogEventTop(0, 0);
            Fbcontrol.Instance.FbLogin();
        }
    }

    public void GetDataTopNormal()
    {
        StartCoroutine(_GetDataTopNormal());
    }

    public void GetDataTopIAP()
    {
        StartCoroutine(_GetDataTopIAP());
    }

    /// <summary>
    /// Fetches the ranking for this user and parses it as a JSON array into dataConfig.listTopUser.
    /// A network error, a missing body, or a body shorter than three bytes counts as failure.
    /// Otherwise the first three bytes are dropped before UTF-8 decoding, and the panel is told
    /// that loading finished.
    /// </summary>
    IEnumerator _GetDataTopNormal()
    {
        using (WWW www = new WWW(Fbcontrol.Instance.GetId + "top&facebook_id=" + Fbcontrol.Instance.UserId))
        {
            yield return www;
            if (www.error != null || www.bytes == null || www.bytes.Length < 3)
            {
                ControlPanelRank.Instance.networkError();
            }
            else
            {
                string data = Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
                dataConfig.listTopUser = JsonHelper.getJsonArray<ListTopUser>(data);
                ControlPanelRank.Instance.networkLoading();
            }
        }
    }

    /// <summary>
    /// Parses the same way as _GetDataTopNormal, but fills listTopIAP and does not notify
    /// ControlPanelRank on success; a failure still calls networkError.
    /// </summary>
    IEnumerator _GetDataTopIAP()
    {
        using (WWW www = new WWW(Fbcontrol.Instance.GetId + "topdolar"))
        {
            yield return www;
            if (www.error != null || www.bytes == null || www.bytes.Length < 3)
            {
                ControlPanelRank.Instance.networkError();
            }
            else
            {
                string data = Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
                dataConfig.listTopIAP = JsonHelper.getJsonArray<ListTopIAP>(data);
            }
        }
    }

    #endregion

    public void OpenMoreGame()
    {
        Application.OpenURL(
            "market://details?id=com.example.moregames&referrer=utm_source%3DIdle_Bud_Farm");
    }

    /// <summary>
    /// Index 0 opens the store page and index 1 hides the update popup; any other index does
    /// nothing.
    /// </summary>
    public void UpdateGameNow(int index)
    {
        if (index == 0)
        {
            Application.OpenURL(
                "https://play.google.com/store/apps/details?id=com.example.idlefarm");
        }
        else if (index == 1)
        {
            popupUpdateGame.SetActive(false);
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void CommingSoon()
    {
        audioControl.OpenButtonNormal();
        uIControl.ShowNoti(uIControl.likeSpr, "Coming Soon!", 1);
        audioControl.GoldReach(2);
    }

    /// <summary>
    /// Schedules a local notification after delay and stores its id under key in PlayerPrefs, so
    /// CancelNoti can cancel it later; a second call with the same key overwrites the stored id.
    /// </summary>
    public void CallNoti(TimeSpan delay, string message, string key)
    {
        var id = NotificationManager.SendWithAppIcon(delay, "Idle Bud Farming", message,
            new Color(0, 0.6f, 1), NotificationIcon.Message);
        PlayerPrefs.SetInt(key, id);
    }

    /// <summary>
    /// A key that was never stored reads as 0; EndShowAdsRain checks for this before calling here.
    /// </summary>
    public void CancelNoti(string key)
    {
        NotificationManager.Cancel(PlayerPrefs.GetInt(key));
    }

    /// <summary>
    /// Returns false and hides the sale button while indexTur is 9 or less, or when no sale type
    /// qualifies; otherwise it shows the button and returns true. With show set, it also hides the
    /// main objects and opens the sale for dataConfig.indexSale.
    /// </summary>
    public bool CallSale(bool show)
    {
        #region timeSale

        // On the first call, firstTime and timeShowSale are both stamped with the current time.
        // The sale is one of types 0, 1 or 2, because the integer overload of Random.Range
        // excludes its upper bound.
        if (dataConfig.firstTime == String.Empty)
        {
            dataConfig.firstTime = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
            if (dataConfig.indexSale == (int)SaleType.NewPlant)
            {
                dataConfig.idProfitsSale = listLock[UnityEngine.Random.Range(0, listLock.Count)].idProduct;
            }
        }


        else if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.timeShowSale)).TotalHours >= 2)
        {
            // Reached once at least two hours have passed since the last reroll. The stamp moves
            // to the current time before the choice is made, so the next reroll is two hours away
            // even if this call returns false below.
            dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
            // Elapsed days are zero or more whenever the current time is at or after firstTime, so
            // the else branch runs only when the current time is earlier than firstTime.
            if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 0)
            {
                // A candidate enters for each boost at level 2, NewPlant enters while locked
                // plants remain, three more enter once indexOpenLastGround reaches 5 (Fireplace
                // only without SunRain100), and MonthPack enters until it is bought. The pick is
                // uniform over the list entries.
                List<int> listTypeSale = new List<int>();
                if (dataConfig.scaleSun == 2)
                {
                    listTypeSale.Add((int)SaleType.Sun);
                }

                if (dataConfig.scaleCloud == 2)
                {
                    listTypeSale.Add((int)SaleType.Cloud);
                }

                if (dataConfig.scaleLoa == 2)
                {
                    listTypeSale.Add((int)SaleType.Cloud);
                }

                if (listLock.Count > 0)
                {
                    listTypeSale.Add((int)SaleType.NewPlant);
                }

                if (dataConfig.indexOpenLastGround >= 5)
                {
                    if (!dataConfig.SunRain100)
                    {
                        listTypeSale.Add((int)SaleType.Fireplace);
                    }


                    listTypeSale.Add((int)SaleType.Underlight);

                    listTypeSale.Add((int)SaleType.Fupa);
                }

                if(!dataConfig.buyMonthPack){
                    listTypeSale.Add((int)SaleType.MonthPack);
                }
                // With no candidates the button is hidden and indexSale keeps its previous value.
                if(listTypeSale.Count == 0){
                    uIControl.saleBt.SetActive(false);
                    return false;
                }
                dataConfig.indexSale = listTypeSale[UnityEngine.Random.Range(0, listTypeSale.Count)];
            }
            else
            {
                // Later assignments in this chain overwrite earlier ones: when scaleSun is not 2,
                // the scaleLoa block runs after the scaleCloud block and can replace its choice.
                if (dataConfig.scaleSun == 2 && dataConfig.scaleCloud == 2 &&
                    dataConfig.scaleLoa == 2)
                {
                    dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                }
                else
                {
                    if (dataConfig.scaleSun == 2)
                    {
                        dataConfig.indexSale = UnityEngine.Random.Range(1, 3);
                    }
                    else
                    {
                        if (dataConfig.scaleCloud == 2)
                        {
                            dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                            if (dataConfig.indexSale == (int)SaleType.Sun)
                            {
                                dataConfig.indexSale = (int)SaleType.Cloud;
                            }
                        }
                        else
                        {
                            if (listLock.Count > 0)
                            {
                                dataConfig.indexSale = (int)SaleType.NewPlant;
                            }
                        }

                        if (dataConfig.scaleLoa == 2)
                        {
                            dataConfig.indexSale = UnityEngine.Random.Range(0, 3);
                            if (dataConfig.indexSale == (int)SaleType.Sun)
                            {
                                dataConfig.indexSale = (int)SaleType.Cloud;
                            }
                        }
                        else
                        {
                            if (listLock.Count > 0)
                            {
                                dataConfig.indexSale = (int)SaleType.NewPlant;
                            }
                        }
                    }
                }
            }

            // Only NewPlant and Fupa need a product id; every other type keeps the previous
            // idProfitsSale.
            switch (dataConfig.indexSale)
            {
                case (int)SaleType.NewPlant:
                    dataConfig.idProfitsSale = listLock[UnityEngine.Random.Range(0, listLock.Count)].idProduct;

                    break;

                case (int)SaleType.Fupa:
                    // Each tier ends up with a 25% chance: legendary 1/4, rare 3/4 × 1/3 = 1/4,
                    // and the remaining 1/2 split evenly between common and uncommon.
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        dataConfig.idProfitsSale =
                            listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)].idProduct;
                    }
                    else if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        dataConfig.idProfitsSale = listRare[UnityEngine.Random.Range(0, listRare.Count)].idProduct;
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        dataConfig.idProfitsSale = listCommon[UnityEngine.Random.Range(0, listCommon.Count)].idProduct;
                    }
                    else
                    {
                        dataConfig.idProfitsSale =
                            listUncommon[UnityEngine.Random.Range(0, listUncommon.Count)].idProduct;
                    }

                    break;
            }
        }

        #endregion

        // The tutorial gate is checked after the reroll, so the sale timer advances even while the
        // button stays hidden.
        if (dataConfig.indexTur <= 9)
        {
            uIControl.saleBt.SetActive(false);
            return false;
        }
        if (!uIControl.saleBt.activeSelf)
        {
            uIControl.saleBt.SetActive(true);
        }

        if (show)
        {
            ChangeActiveAnimationProduct(false);

            if (uIControl.obj.activeSelf)
            {
                uIControl.obj.SetActive(false);
            }

            if (!uIControl.gameplayObj.activeSelf)
                uIControl.gameplayObj.SetActive(true);

            // Each sale prefab is instantiated under uIControl once and its script is cached;
            // later openings reuse it, call Init again and start a new countdown. Cases 2 and 5
            // receive the product id chosen above. An indexSale outside 0 to 10 opens nothing but
            // still returns true.
            switch (dataConfig.indexSale)
            {
                case 0:
                    if (sale0Scripts == null)
                    {
                        sale0Scripts = Instantiate(sale0, uIControl.transform).GetComponent<Sale0>();
                    }

                    sale0Scripts.Init();

                    StartCoroutine(sale0Scripts.CountDownTimeSale());
                    break;

                case 1:
                    if (sale1Scripts == null)
                    {
                        sale1Scripts = Instantiate(sale1, uIControl.transform).GetComponent<Sale1>();
                    }

                    sale1Scripts.Init();

                    StartCoroutine(sale1Scripts.CountDownTimeSale());
                    break;

                case 2:
                    if (sale2Scripts == null)
                    {
                        sale2Scripts = Instantiate(sale2, uIControl.transform).GetComponent<Sale2>();
                    }


                    sale2Scripts.Init(dataConfig.idProfitsSale);

                    StartCoroutine(sale2Scripts.CountDownTimeSale());
                    break;

                case 3:
                    if (sale3Scripts == null)
                    {
                        sale3Scripts = Instantiate(sale3, uIControl.transform).GetComponent<Sale3>();
                    }

                    sale3Scripts.Init();

                    StartCoroutine(sale3Scripts.CountDownTimeSale());
                    break;

                case 4:
                    if (sale4Scripts == null)
                    {
                        sale4Scripts = Instantiate(sale4, uIControl.transform).GetComponent<Sale4>();
                    }

                    sale4Scripts.Init();

                    StartCoroutine(sale4Scripts.CountDownTimeSale());
                    break;

                case 5:
                    if (sale5Scripts == null)
                    {
                        sale5Scripts = Instantiate(sale5, uIControl.transform).GetComponent<Sale5>();
                    }

                    sale5Scripts.Init(dataConfig.idProfitsSale);

                    StartCoroutine(sale5Scripts.CountDownTimeSale());

                    break;
                
                case 6:
                    if (sale6Scripts == null)
                    {
                        sale6Scripts = Instantiate(sale6, uIControl.transform).GetComponent<Sale6>();
                    }

                    sale6Scripts.Init();

                    StartCoroutine(sale6Scripts.CountDownTimeSale());
                    break;
                case 7:
                    if (sale7Scripts == null)
                    {
                        sale7Scripts = Instantiate(sale7, uIControl.transform).GetComponent<Sale7>();
                    }
                    sale7Scripts.Init();

                    StartCoroutine(sale7Scripts.CountDownTimeSale());
                    break;
                    
                case 8:
                    if (sale8Scripts == null)
                    {
                        sale8Scripts = Instantiate(sale8, uIControl.transform).GetComponent<Sale8>();
                    }
                    sale8Scripts.Init();

                    StartCoroutine(sale8Scripts.CountDownTimeSale());
                    break;
                    
                case 9:
                    if (sale9Scripts == null)
                    {
                        sale9Scripts = Instantiate(sale9, uIControl.transform).GetComponent<Sale9>();
                    }
                    sale9Scripts.Init();

                    StartCoroutine(sale9Scripts.CountDownTimeSale());
                    break;
                case 10:
                    if (sale10Scripts == null)
                    {
                        sale10Scripts = Instantiate(sale10, uIControl.transform).GetComponent<Sale10>();
                    }
                    sale10Scripts.Init();

                    StartCoroutine(sale10Scripts.CountDownTimeSale());
                    break;
            }
        }

        return true;
    }
}
