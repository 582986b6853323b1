/*
 * Runs the main scene's per-frame input and its timed modes: a trail that follows the pointer, the
 * exit prompt, a trash button that opens its shop on a short press and fires its action after a
 * four-second hold, one-second boost countdowns, a twenty-second high-profit mode started through
 * a rewarded ad, the upgrade-mode toggle and the shop screens. All methods share state held on
 * GameManager. stateGame gates trash input and the upgrade toggle, and most mode changes walk the
 * productControl array. The boost countdowns restart themselves by name each second and reset
 * their multiplier to 1 at zero.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;


public partial class GameManager:MonoBehaviour
{

    void Update()
    {
        // Converts the pointer's screen position to world space every frame; the next line pins z
        // to 0 so the trail sits on the 2D plane rather than at the depth ScreenToWorldPoint
        // returns.
        trailObj.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        trailObj.transform.position = new Vector3(trailObj.transform.position.x, trailObj.transform.position.y, 0f);
        if (Input.GetMouseButtonDown(0))
        {
            // On a new press the trail is shown and Clear drops the points left from the previous
            // stroke, so no line is drawn from where the last stroke ended.
            trailObj.gameObject.SetActive(true);
            trailObj.Clear();
        }
        if (Input.GetMouseButtonUp(0))
        {
            trailObj.gameObject.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the exit panel only when it is not already open and
            // checkGameObjectActive reports false; otherwise the key press is ignored.
            if (!uIControl.panelExitGame.activeInHierarchy && !uIControl.checkGameObjectActive())
            {
                uIControl.panelExitGame.SetActive(true);
            }
        }
        // Trash input is polled from the touch button each frame: pressed or held feeds the hold
        // timer, and release decides between shop and action. Both are ignored outside the normal
        // state, for example in upgrade or high mode.
        if(btnThungRac.CurrentState== touchButton.ButtonState.Held
                || btnThungRac.CurrentState == touchButton.ButtonState.PressedDown)
        {
            if (stateGame == StateGame.normal)
                holdThungRac();
        }
        if(btnThungRac.CurrentState == touchButton.ButtonState.Released)
        {
            if(stateGame == StateGame.normal)
                 clickUpThungRac();
        }
    }

    /// <summary>
    /// Moves one unit from countRes to deCountRes. When countRes reaches 0 or below, it opens the
    /// market confirmation with GetSeedReset formatted through GetTextUnit; further calls keep
    /// going negative and reopen it.
    /// </summary>
    public void ThungCallBack()
    {
        countRes--;
        deCountRes++;
        if (countRes <= 0)
        {
            uIControl.confirmMarketObj.SetActive(true);
            uIControl.txtConfirmToMarket.text = GetTextUnit(GetSeedReset());
            audioControl.Discover(0);
        }
    }
    /// <summary>
    /// Only hides the prompt, plays the sounds and starts the "xeout" animation; restoring the
    /// gameplay screen is left to OutMarket.
    /// </summary>
    public void ConfirmMarket()
    {
        uIControl.confirmMarketObj.SetActive(false);
        audioControl.Oto(1);
        audioControl.OpenButtonNormal();
        animXe.Play("xeout");
    }
    /// <summary>
    /// Restores the gameplay UI, clears the profit sprite and returns each product to normal:
    /// products whose ground has an animator replay "Appear" and switch back, while the others only
    /// rerun CheckLock.
    /// </summary>
    public void OutMarket()
    {
        uIControl.confirmMarketObj.SetActive(false);
        uIControl.obj.SetActive(true);
        uIControl.gameplayObj.SetActive(true);
        sprProfitXe.sprite = null;
        for (int i = 0; i < productControl.Length; i++)
        {
            // stateGame is set inside the loop, so with an empty productControl it keeps its
            // previous value.
            stateGame = StateGame.normal;
            if (productControl[i].groundSpr.animator != null)
            {
                productControl[i].groundSpr.animator.Play("Appear");
                productControl[i].changeToNormal();
            }
            else
            {
                productControl[i].CheckLock();
            }
        }

        
    }
    /// <summary>
    /// One tick of the rain boost: waits a second, subtracts oneSeconds, then either ends the boost
    /// or refreshes the labels and starts a new copy of itself by name, which lets StopCoroutine
    /// with the same string end the chain.
    /// </summary>
    IEnumerator CountDownCloud()
    {
        yield return new WaitForSeconds(1f);
        timeCountCloud = timeCountCloud.Subtract(oneSeconds);
        if (timeCountCloud.TotalSeconds <= 0)
        {
            // The remaining time is clamped to zero. Ending turns off the sprinkler and pump and
            // has every product recompute its profit before the per-second display refreshes.
            timeCountCloud = new TimeSpan(0);
            uIControl.rainCountObj.SetActive(false);
            uIControl.rainCountObjOnAsk.SetActive(false);
            scaleCloud = 1;
            
            voiPhunNuoc.active = false;
            maybom.active = false;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
        }
        else
        {
            // The badge reads dataConfig.scaleCloud, not the scaleCloud field: 4 shows "x4" and
            // any other value shows "x2".
            if(dataConfig.scaleCloud!=4)
            uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
            else
                uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
            // TimeSpan.Hours is the 0–23 component, so a span of 1 day 2 h 3 min shows "02:03:00";
            // the rainbow timer uses TotalHours instead.
            uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
            uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
            voiPhunNuoc.active = true;
            maybom.active = true;
            StartCoroutine("CountDownCloud");
        }
    }
    /// <summary>
    /// Same one-second tick for the air boost. At zero it resets both dataConfig.scaleExp and
    /// scaleAir to 1 and turns dieuhoa off, but unlike the rain and loa ticks it triggers no profit
    /// recompute.
    /// </summary>
    IEnumerator CountDownAir()
    {
        yield return new WaitForSeconds(1f);
        timeCountAir = timeCountAir.Subtract(oneSeconds);
        if (timeCountAir.TotalSeconds <= 0)
        {
            timeCountAir = new TimeSpan(0);
            uIControl.AirCountObj.SetActive(false);
            uIControl.AirCountObjOnAsk.SetActive(false);
            dataConfig.scaleExp = 1;
            scaleAir = 1;
            dieuhoa.active = false;

            
        }
        else
        {
            uIControl.airTimeTxt.text = timeCountAir.Hours.ToString("00") + ":" + timeCountAir.Minutes.ToString("00") + ":" + timeCountAir.Seconds.ToString("00");
            uIControl.airTimeOnAskTxt.text = timeCountAir.Hours.ToString("00") + ":" + timeCountAir.Minutes.ToString("00") + ":" + timeCountAir.Seconds.ToString("00");
            dieuhoa.active = true;
            StartCoroutine("CountDownAir");
        }
    }
    /// <summary>
    /// Tick for the loa boost, with the same pattern and x2/x4 badge rule as rain but reading
    /// dataConfig.scaleLoa. While running it keeps loaTivi.loaBat on; at zero it turns it off and
    /// has each product recompute its profit.
    /// </summary>
    IEnumerator CountDownLoa()
    {
        yield return new WaitForSeconds(1f);
        timeCountLoa = timeCountLoa.Subtract(oneSeconds);
        if (timeCountLoa.TotalSeconds <= 0)
        {
            timeCountLoa = new TimeSpan(0);
            uIControl.loaCountObj.SetActive(false);
            uIControl.loaCountObjAsk.SetActive(false);
            scaleLoa = 1;
            loaTivi.loaBat = false;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
        }
        else
        {
            if (dataConfig.scaleLoa != 4)
                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
            else
                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
            uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
            uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
            loaTivi.loaBat = true;
            StartCoroutine("CountDownLoa");
        }
    }
    /// <summary>
    /// Tick for the rainbow boost. At zero it hides the timer and resets scaleRainbow. Each product
    /// then recomputes its cooldown rather than its profit, the per-second display refreshes and
    /// rainbowObj is hidden.
    /// </summary>
    IEnumerator CountDownRainBow()
    {
        yield return new WaitForSeconds(1f);
        timeCountRainBow = timeCountRainBow.Subtract(oneSeconds);
        if (timeCountRainBow.TotalSeconds <= 0)
        {
            uIControl.txtTimeRainBow.gameObject.SetActive(false);
            timeCountRainBow = new TimeSpan(0);
            scaleRainbow = 1;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetCoolDown();
            }
            ShowProfitsPerSeconds();
            rainbowObj.SetActive(false);
        }
        else
        {
            // TotalHours keeps hours past 24, and the cast drops the fraction: 1 day 2 h 3 min 4 s
            // shows "26:03:04".
            uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
            StartCoroutine("CountDownRainBow");
        }

    }
    /// <summary>
    /// Tick for the trash cooldown. The label is shown on every tick, and its visibility is what
    /// holdThungRac checks to choose between a direct OnClick and the hold timer.
    /// </summary>
    public IEnumerator CountDownThungRac()
    {
        yield return new WaitForSeconds(1f);
        timeCountThungRac = timeCountThungRac.Subtract(oneSeconds);
        if (timeCountThungRac.TotalSeconds <= 0)
        {
            uIControl.timeThungRactxt.gameObject.SetActive(false);
            timeCountThungRac = new TimeSpan(0);
            // The active trash is chosen by the saved "trash" index, which is 0 when the key is
            // missing. "Appear" plays only when that trash's animator has its "corac" flag false.
            if (!ThungRac[PlayerPrefs.GetInt("trash")].anim.GetBool("corac"))
            {
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Appear");
            }
        }
        else
        {
            uIControl.timeThungRactxt.gameObject.SetActive(true);
            uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" + timeCountThungRac.Minutes.ToString("00") + ":" + timeCountThungRac.Seconds.ToString("00");
            StartCoroutine("CountDownThungRac");
        }
    }

    /// <summary>
    /// Linear scan returning the first product whose idProduct matches, or null when none does.
    /// </summary>
    public BaseProduct GetBaseProduct(string id)
    {
        for (int i = 0; i < baseProducts.Length; i++)
        {
            if (baseProducts[i].idProduct == id)
            {
                return baseProducts[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike the Get lookups, this does not stop at the first hit: every decoration object with
    /// that name is hidden.
    /// </summary>
    public void HideGameObjectDecoration(string id)
    {
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            if (listGameObjectDecoration[i].name == id)
            {
                listGameObjectDecoration[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Mirror of HideGameObjectDecoration: every object named id is shown.
    /// </summary>
    public void ShowGameObjectDecoration(string id)
    {
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            if (listGameObjectDecoration[i].name == id)
            {
                listGameObjectDecoration[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// First entry in dataConfig.listDecoration with a matching id, or null when none matches.
    /// </summary>
    public ListDecoration GetBaseDecoration(string id)
    {
        for (int i = 0; i < dataConfig.listDecoration.Count; i++)
        {
            if (dataConfig.listDecoration[i].id == id)
            {
                return dataConfig.listDecoration[i];
            }
        }
        return null;
    }
    /// <summary>
    /// First dataZiggProducts entry for the product, or null.
    /// </summary>
    public DataZiggProduct GetDataZigg(string productId)
    {
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].idProduct == productId)
            {
                return dataConfig.dataZiggProducts[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Index of the first matching entry. When nothing matches it also returns 0, so a result of 0
    /// alone does not distinguish a match at the first entry from no match.
    /// </summary>
    public int GetIndexDataZigg(string productId)
    {
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].idProduct == productId)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Formats a number with a suffix per power of 1000. index is floor(log base 1000 of value),
    /// and values under 1000 (including zero and negatives) are only rounded to an integer. Larger
    /// values are divided by 1000^index and given the suffix (UnitString)(index − 1), with 3
    /// decimals under 10, 2 under 100 and 1 above.
    /// </summary>
    public string GetTextUnit(double value)
    {
        int index = 0;
        if (value > 0)
        {
            index = (int)Math.Log(value, 1000);
        }
        else
            index = 0;
        if (value < 1000)
        {
            // Rounding happens after the range test, so 999.6 prints as "1000" with no suffix.
            value = System.Math.Round(value, 0);
            return value.ToString();
        }
        // Example: 1,234,567 gives index 2 and is scaled to 1.234567, returned as 1.235 followed
        // by (UnitString)1; 45,600 gives index 1 and becomes 45.6 with (UnitString)0.
        value = value / Math.Pow(1000, index);
        if (value < 10)
        {
            return System.Math.Round(value, 3) + "" + (UnitString)(index - 1);
        }
        else
            if (value < 100)
        {
            return System.Math.Round(value, 2) + "" + (UnitString)(index - 1);
        }
        else
        {
            return System.Math.Round(value, 1) + "" + (UnitString)(index - 1);
        }


    }
    /// <summary>
    /// Asks each product to refresh its upgrade button colour.
    /// </summary>
    public void ChangeAllColorButtonUpgrade()
    {
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].CheckColorUpgrade();
        }
    }
    /// <summary>
    /// Toggles upgrade mode. Each call bumps the shared ad counter and, once it is 35 or more,
    /// calls showAdsthuong; this method never resets the counter.
    /// </summary>
    public void UpGradeButton()
    {
        AdsControl.Instance.indexAds++;
        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }
        if(!uIControl.gameplayObj.activeInHierarchy)
            uIControl.gameplayObj.SetActive(true);
        audioControl.OpenButtonNormal();
        // Only the normal state enters upgrade mode; any other state, including high, takes the
        // else branch and returns to normal.
        if(stateGame == StateGame.normal)
        {
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToUpgrade();
            }
            stateGame = StateGame.upgrade;
            // Sprite 0 marks upgrade mode and sprite 1 marks normal. The type badge uses the same
            // order as ChangeTypeUpgrade: 0 for one, 1 for ten, 2 for max.
            uIControl.imgUpgradeBt.sprite = uIControl.sprUpgradeBt[0];
            uIControl.upgradeTypeTxt.gameObject.SetActive(true);
            uIControl.animObj.Play("onUpdate");
            switch (stateUpgrade)
            {
                case StateUpgrade.one:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[0];
                    break;
                case StateUpgrade.ten:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[1];
                    break;
                case StateUpgrade.max:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[2];
                    break;
            }
            // Decorations 27, 28 and 29 are shown for an offline-profit multiplier of 2, 3 and 5;
            // any other value enables none. The same block runs again on leaving upgrade mode.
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
            // The rain, loa and high buttons are hidden for the duration of upgrade mode.
            if(uIControl.btnRainObj.activeInHierarchy)
            {
                uIControl.btnRainObj.SetActive(false);
            }
            if (uIControl.btnLoaObj.activeInHierarchy)
            {
                uIControl.btnLoaObj.SetActive(false);
            }
            if (uIControl.btnHighObj.activeInHierarchy)
            {
                uIControl.btnHighObj.SetActive(false);
            }
        }
        else
        {
            // On exit the rain button returns only from indexTur 6, the high button only from 8,
            // and the loa button always.
            if (!uIControl.btnRainObj.activeInHierarchy&& dataConfig.indexTur>=6)
            {
                uIControl.btnRainObj.SetActive(true);
            }
            if (!uIControl.btnLoaObj.activeInHierarchy)
            {
                uIControl.btnLoaObj.SetActive(true);
            }
            if (!uIControl.btnHighObj.activeInHierarchy&& dataConfig.indexTur>=8)
            {
                uIControl.btnHighObj.SetActive(true);
            }
            uIControl.animObj.Play("outUpdate");
            uIControl.upgradeTypeTxt.gameObject.SetActive(false);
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
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].changeToNormal();
            }
            stateGame = StateGame.normal;
            uIControl.imgUpgradeBt.sprite = uIControl.sprUpgradeBt[1];
        }
    }
    
    public void ChangeToHigh()
    {
        // The whole mode change is passed as a callback to showAdsRewarded; this method itself
        // changes nothing else.
        AdsControl.Instance.showAdsRewarded(delegate
        {
            CloseAllPopUp();
            phaogiay.Play();
            // totalProfitHigh restarts at 0 here, and OutEndHigh later credits it multiplied by
            // dataConfig.scaleSun.
            totalProfitHigh = 0;
            CheckMission(3, 1);
            ShowAds = false;
            if (dataConfig.SunRain100)
            {
                CountFreeBox++;
            }
            audioControl.OpenParty();
            if (uIControl.obj.activeInHierarchy)
                uIControl.obj.SetActive(false);
            if (uIControl.gameplayObj.activeInHierarchy)
                uIControl.gameplayObj.SetActive(false);
            ChangeActiveAnimationProduct(true);
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToHigh();
            }
            bgRender.color = gray;

            // The camera moves from y 1 to 0.67 and zooms from 4.7 to 4.55 over 0.3 s; OutHigh
            // runs the reverse tweens.
            LeanTween.move(Camera.main.gameObject, new Vector3(0, 0.67f, -10), 0.3f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.value(gameObject, SetSizeCam, 4.7f, 4.55f, 0.3f).setEase(LeanTweenType.easeOutQuad);
            uIControl.txtTimeHigh.transform.parent.gameObject.SetActive(true);
            uIControl.txtTimeHigh.text = "20s";
            stateGame = StateGame.high;
            denTran.active = true;
            denHighObj.SetActive(true);
            // Started by name, so StopCoroutine("OutHigh") can end it.
            StartCoroutine("OutHigh");
        },1);
        
        
    }
    void SetSizeCam(float size)
    {
        Camera.main.orthographicSize = size;
    }
    /// <summary>
    /// Counts 20 one-second steps, showing "19 s" down to "0 s" (the first label, "20s", comes from
    /// ChangeToHigh). It then restores the normal scene and opens the result popup, whose counter
    /// MoveCountHigh animates.
    /// </summary>
    IEnumerator OutHigh()
    {
        int secondsLeft = 20;
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(1f);
            secondsLeft--;
            uIControl.txtTimeHigh.text = secondsLeft + " s";

        }
        phaogiay.Play();
        denHighObj.SetActive(false);
        stateGame = StateGame.normal;
        bgRender.color = Color.white;
        LeanTween.move(Camera.main.gameObject, new Vector3(0, 1, -10), 0.3f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.value(gameObject, SetSizeCam, 4.55f, 4.7f, 0.3f).setEase(LeanTweenType.easeOutQuad);
        uIControl.txtTimeHigh.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].changeToNormal();
        }
        ChangeActiveAnimationProduct(false);
        if (!uIControl.obj.activeInHierarchy)
            uIControl.obj.SetActive(true);
        if (!uIControl.gameplayObj.activeInHierarchy)
            uIControl.gameplayObj.SetActive(true);
        denTran.active = false;
        uIControl.endHighObj.gameObject.SetActive(true);
        uIControl.txtEndHigh.text = "0";
        StartCoroutine("MoveCountHigh");
    }

    /// <summary>
    /// A dataConfig.scaleSun of 0 is replaced by 2 and stored before crediting. For example,
    /// totalProfitHigh 3000 then adds 6000 to each of Profit, ProfitTotal and profitEarn.
    /// </summary>
    public void OutEndHigh()
    {
        phaogiay.Stop();
        if (dataConfig.scaleSun == 0)
        {
            dataConfig.scaleSun = 2;
        }
        Profit += totalProfitHigh * dataConfig.scaleSun;
        ProfitTotal += totalProfitHigh * dataConfig.scaleSun;
        dataConfig.profitEarn += totalProfitHigh * dataConfig.scaleSun;
        ChangeActiveAnimationProduct(true);
        uIControl.endHighObj.Play("popuoout");
        uIControl.gameplayObj.SetActive(true);
        uIControl.obj.SetActive(true);
        audioControl.CloseBg();
    }
    /// <summary>
    /// Animates the result from 0 to totalProfitHigh × scaleSun in 30 fixed-update steps of
    /// one-thirtieth each, for example 6000 in steps of 200. The final assignment shows the exact
    /// total, since summed fractions can drift. After 1.5 s it pays out through OutEndHigh.
    /// </summary>
    IEnumerator MoveCountHigh()
    {
        double x = 0;
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForFixedUpdate();
            x += totalProfitHigh * dataConfig.scaleSun / 30;
            uIControl.txtEndHigh.text = GetTextUnit(x);
        }
        uIControl.txtEndHigh.text = GetTextUnit(totalProfitHigh * dataConfig.scaleSun);
        yield return new WaitForSeconds(1.5f);
        OutEndHigh();
    }
    /// <summary>
    /// Toggles the high-mode offer popup and hides or restores the main UI to match. The sound
    /// depends on highObj's own active flag before the toggle.
    /// </summary>
    public void CallToHigh()
    {
        if(uIControl.obj.activeInHierarchy)
        {
            CloseAllPopUp();
            ChangeActiveAnimationProduct(false);
            uIControl.obj.SetActive(false);
        }
        else
        {
            if (!uIControl.gameplayObj.activeInHierarchy)
                uIControl.gameplayObj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            uIControl.obj.SetActive(true);
        }

        if (!uIControl.highObj.activeSelf)
        {
            audioControl.OpenButtonNormal();
            audioControl.OpenPopUpParty();
        }
        else
            audioControl.OpenButtonBack();
        // Only a scaleSun of 4 shows the 4x text; every other value, including 0, shows 2x.
        if (dataConfig.scaleSun != 4)
        {
            uIControl.txtHigh.text = "View a short ad. Get 2x Profits! And 500% box drop rate !";
        }
        else
        {
            uIControl.txtHigh.text = "View a short ad. Get 4x Profits! And 500% box drop rate !";
        }
        uIControl.highObj.SetActive(!uIControl.highObj.activeInHierarchy);
    }
    /// <summary>
    /// Cycles one → ten → max → one, updates the badge and has each product apply the new step.
    /// </summary>
    public void ChangeTypeUpgrade()
    {
        switch (stateUpgrade)
        {
            case StateUpgrade.one:
                stateUpgrade = StateUpgrade.ten;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[1];
                break;
            case StateUpgrade.ten:
                stateUpgrade = StateUpgrade.max;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[2];
                break;
            case StateUpgrade.max:
                stateUpgrade = StateUpgrade.one;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[0];
                break;
        }
        audioControl.OpenButtonNormal();

        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].ChangeTypeUpgrade();
        }
    }
    /// <summary>
    /// Acts on the trash selected by the saved "trash" index.
    /// </summary>
    public void clickthungRac()
    {
        ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
    }
    /// <summary>
    /// Called every frame the button is pressed or held. While the cooldown label is visible, each
    /// frame triggers OnClick. Otherwise the hold time grows and fills the bar over 4 s, so holding
    /// 1 s shows 0.25.
    /// </summary>
    public void holdThungRac()
    {
        if(ThungRac[PlayerPrefs.GetInt("trash")].gameObject.activeInHierarchy)
        {
            if (uIControl.timeThungRactxt.gameObject.activeInHierarchy)
            {
                ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
            }
            else
            {
                timeholdRac += Time.deltaTime;
                uIControl.loadingThungRac.transform.parent.gameObject.SetActive(true);
                if (timeholdRac <= 4f)
                {
                    uIControl.loadingThungRac.fillAmount = timeholdRac / 4f;
                }
                else
                {

                    // Past 4 s the action fires without waiting for release. Holding on, the timer
                    // climbs back from −1 and fires again about 5 s later.
                    uIControl.loadingThungRac.fillAmount = 1;
                    clickUpThungRac();
                }
            }
        }
        
    }
    public void clickUpThungRac()
    {
        if (ThungRac[PlayerPrefs.GetInt("trash")].gameObject.activeInHierarchy)
        {
            uIControl.loadingThungRac.transform.parent.gameObject.SetActive(false);
            if (timeholdRac > 4f)
            {
                // A finished hold: its release opens no shop.
                timeholdRac = -1;
                ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
            }
            else
            {
                // A release between 0 and 4 s is a tap and opens the trash shop. Either way the
                // timer restarts at 0.
                if (timeholdRac >= 0)
                    panelShopTrash.SetActive(true);
                timeholdRac = 0;
            }
        }
    }
   /// <summary>
   /// With the shop open, index 1 switches to the IAP tab and any other index closes the shop and
   /// restores the scene. With the shop closed, the call opens it, fills the home tab and, for
   /// index 1, ends on the gem tab.
   /// </summary>
   public void OpenShop(int index)
    {
         if(shop.activeInHierarchy)
        {
            audioControl.OpenButtonBack();
            if(index==1)
            {
                OpenIapShop();
                uIControl.toggleGem.isOn = true;
            }
            else
            {
                shop.SetActive(false);
                uIControl.obj.SetActive(true);
                ChangeActiveAnimationProduct(true);
                uIControl.gameplayObj.SetActive(true);
            }
  
        }
        else
        {
            AdsControl.Instance.indexAds++;
            if (AdsControl.Instance.indexAds >= 35)
            {
                AdsControl.Instance.showAdsthuong();
            }
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            if (index == 1)
            {
                CloseAllPopUp();
            }
            else
            {
                if (uIControl.redCheckUpgrade.activeSelf)
                {
                    uIControl.redCheckUpgrade.SetActive(false);
                }
                // Records the first gold and seed items only when affordable; otherwise the fields
                // keep their earlier values.
                if (Profit >= listGroundData.structItemList[0].price)
                {
                    checkUpgradeGold = listGroundData.structItemList[0];
                }
                if (Seed >= listGroundData.itemSeedList[0].price)
                {
                    checkUpgradeSeed = listGroundData.itemSeedList[0];
                }
                CheckMission(5, 1);
            }
            shop.SetActive(true);
            ChangeActiveAnimationProduct(false);
            shopItem.SetActive(false);
            shopItemNormal.SetActive(true);
            shopCow.gameObject.SetActive(false);
            uIControl.obj.SetActive(false);
            uIControl.togleHome.isOn = true;
            uIControl.gameplayObj.SetActive(false);
            // Each social button is shown until its PlayerPrefs flag is non-zero, and a missing
            // key counts as 0.
            if (PlayerPrefs.GetInt("shareFB", 0) == 0)
            {
                btnShareFB.SetActive(true);
            }
            else
            {
                btnShareFB.SetActive(false);
            }
            if (PlayerPrefs.GetInt("subYoutube", 0) == 0)
            {
                btnYoutube.SetActive(true);
            }
            else
            {
                btnYoutube.SetActive(false);
            }
            if (PlayerPrefs.GetInt("likeFB", 0) == 0)
            {
                btnLikeFB.SetActive(true);
            }
            else
            {
                btnLikeFB.SetActive(false);

            }
            // Gold ids 0–4 map to fixed items; any higher id indexes baseItemScale1Profit at id −
            // 5, so id 7 takes entry 2.
            switch (listGroundData.structItemList[0].idItem)
            {
                case 0:
                    itemShopNormal[0].Init(0,baseItemAuto, BaseItem.State.gold);
                    break;
                case 1:
                    itemShopNormal[0].Init(0, baseItemCutAllTime, BaseItem.State.gold);
                    break;
                case 2:
                    itemShopNormal[0].Init(0, baseItemPowerSeed, BaseItem.State.gold);
                    break;
                case 3:
                    itemShopNormal[0].Init(0, baseItemSaleUpgrade, BaseItem.State.gold);
                    break;
                case 4:
                    itemShopNormal[0].Init(0, baseItemScaleAllProfit, BaseItem.State.gold);
                    break;
                default:
                    itemShopNormal[0].Init(0, baseItemScale1Profit[listGroundData.structItemList[0].idItem - 5], BaseItem.State.gold);
                    break;
            }
            // Seed ids 15, 2, 25 and 14 map to fixed items; any other id indexes baseupgradeProfit
            // at id − 16, so 18 takes entry 2 and other ids must be at least 16.
            switch (listGroundData.itemSeedList[0].idItem)
            {
                case 15:
                    itemShopNormal[1].Init(0, baseScaleAllProfitsSeed, BaseItem.State.seed);
                    break;
                case 2:
                    itemShopNormal[1].Init(0, basePowerSeedSeed, BaseItem.State.seed);
                    break;
                case 25:
                    itemShopNormal[1].Init(0, baseSaleUpgradeSeed, BaseItem.State.seed);
                    break;
                case 14:
                    itemShopNormal[1].Init(0, basex31Profits, BaseItem.State.seed);
                    break;
                default:
                    itemShopNormal[1].Init(0, baseupgradeProfit[listGroundData.itemSeedList[0].idItem- 16], BaseItem.State.seed);
                    break;
            }
            // Integer Random.Range excludes its upper bound, so the pick runs from 1 to Length − 1
            // and entry 0 is never offered. Slot 3 draws from baseItemIap the same way.
            itemShopNormal[2].Init(baseItemGem[UnityEngine.Random.Range(1, baseItemGem.Length)], BaseItem.State.gem);
            if (dataConfig.xOfflineProfit != 1)
            {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
            }
            else
            {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)],BaseItem.State.iap);
            }
            // The gem tab opens only after all slots are filled.
            if (index == 1)
            {
                OpenGemShop();
                uIControl.toggleGem.isOn = true;
            }

        }
    }
    /// <summary>
    /// Shows the home tab and refills its gold and seed slots with the same mapping and
    /// affordability check as OpenShop, without the ad counter or mission.
    /// </summary>
    public void OpenShopNprmal()
    {
        shopItem.SetActive(false);
        shopItemNormal.SetActive(true);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }
        if (Profit >= listGroundData.structItemList[0].price)
        {
            checkUpgradeGold = listGroundData.structItemList[0];
        }
        if (Seed >= listGroundData.itemSeedList[0].price)
        {
            checkUpgradeSeed = listGroundData.itemSeedList[0];
        }
        switch (listGroundData.structItemList[0].idItem)
        {
            case 0:
                itemShopNormal[0].Init(0, baseItemAuto, BaseItem.State.gold);
                break;
            case 1:
                itemShopNormal[0].Init(0, baseItemCutAllTime, BaseItem.State.gold);
                break;
            case 2:
                itemShopNormal[0].Init(0, baseItemPowerSeed, BaseItem.State.gold);
                break;
            case 3:
                itemShopNormal[0].Init(0, baseItemSaleUpgrade, BaseItem.State.gold);
                break;
            case 4:
                itemShopNormal[0].Init(0, baseItemScaleAllProfit, BaseItem.State.gold);
                break;
            default:
                itemShopNormal[0].Init(0, baseItemScale1Profit[listGroundData.structItemList[0].idItem - 5], BaseItem.State.gold);
                break;
        }
        switch (listGroundData.itemSeedList[0].idItem)
        {
            case 15:
                itemShopNormal[1].Init(0, baseScaleAllProfitsSeed, BaseItem.State.seed);
                break;
            case 2:
                itemShopNormal[1].Init(0, basePowerSeedSeed, BaseItem.State.seed);
                break;
            case 25:
                itemShopNormal[1].Init(0, baseSaleUpgradeSeed, BaseItem.State.seed);
                break;
            case 14:
                itemShopNormal[1].Init(0, basex31Profits, BaseItem.State.seed);
                break;
            default:
                itemShopNormal[1].Init(0, baseupgradeProfit[listGroundData.itemSeedList[0].idItem - 16], BaseItem.State.seed);
                break;
        }
    }
    /// <summary>
    /// Shows the gold tab, sizes the scroll content and fills each slot i from structItemList[i],
    /// which must hold at least as many entries as itemShopItems.
    /// </summary>
    public void OpenShopGold()
    {
        shopItem.SetActive(true);

        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        // The width is 380 per item plus a 25 gap at both ends and between items: 4 items give
        // 1520 + 125 = 1645.
        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itemShopItems.Length * 380 + (itemShopItems.Length + 1) * 25);
        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }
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
            switch (listGroundData.structItemList[i].idItem)
            {
                case 0:
                    itemShopItems[i].Init(i, baseItemAuto, BaseItem.State.gold);
                    break;
                case 1:
                    itemShopItems[i].Init(i, baseItemCutAllTime, BaseItem.State.gold);
                    break;
                case 2:
                    itemShopItems[i].Init(i, baseItemPowerSeed, BaseItem.State.gold);
                    break;
                case 3:
                    itemShopItems[i].Init(i, baseItemSaleUpgrade, BaseItem.State.gold);
                    break;
                case 4:
                    itemShopItems[i].Init(i, baseItemScaleAllProfit, BaseItem.State.gold);
                    break;
                default:
                    itemShopItems[i].Init(i, baseItemScale1Profit[listGroundData.structItemList[i].idItem - 5], BaseItem.State.gold);
                    break;
            }
        }
       
    }

}
