/*
 * Drives one ground slot through its lifecycle: locked with an unlock price, then planted with a
 * product, a level, a production cycle, profit waiting to be collected, upgrades and a reset mode.
 * The saved data for each slot lives in GameManager.Instance.listGroundData.data[indexGround], and
 * the currentProfit and currentLevel properties read and write it while refreshing their text.
 * Init(string, double) restores a planted slot and credits elapsed time through
 * SetProfitAfterTime, Init(int) builds a locked slot, and PlantCallBack turns a locked slot into a
 * planted one at level 1. Update times cycles longer than 0.25 s and the self-restarting
 * ProfitCoroutine times shorter ones, while OnClickNormal moves waiting profit into the game
 * totals. GetCoolDown and GetProfit cache totalCooldown and countProfit, so they must run again
 * after any change to level, cutTime, ScaleProfit or bootsValue, and returnPrice must be
 * recomputed after a change to level, Profit or upgrade mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProductControl : MonoBehaviour
{
    /// <summary>
    /// Played from its first frame ("upgrun") on every upgrade step in UpgradeCoroutine.
    /// </summary>
    public Animator animationUpgrade;
    
    /// <summary>
    /// Ground object instantiated under positionGround[indexGround] by either Init; it receives
    /// lock images, ground images, the crop child and animator speed changes.
    /// </summary>
    public SpriteGround groundSpr;

    /// <summary>
    /// Panels for the locked, normal, upgrade and reset views, toggled by the state-change methods
    /// to match GameManager.Instance.stateGame and whether a product is planted.
    /// </summary>
    public GameObject objNormal;
    public GameObject objLock;
    public GameObject objUpgrade;
    public GameObject objReset;
    /// <summary>
    /// barObj holds the cycle progress bar; coinObj and txtCoinObj are shown while profit is
    /// waiting and hidden after collection.
    /// </summary>
    public GameObject barObj;
    public GameObject coinObj;
    public GameObject txtCoinObj;
    
    // var basic
    double countProfit = 0;

    /// <summary>
    /// Slot number used to index listGroundData.data, positionGround, priceUnlock and
    /// listDataUpgradeGround; each Init sets it before anything reads slot data.
    /// </summary>
    int indexGround;

    /// <summary>
    /// Null while the slot is locked; most methods test it to choose between locked and planted
    /// behaviour.
    /// </summary>
    public BaseProduct baseProduct;

    /// <summary>
    /// Set once ProfitCoroutine has been started, so that GetCoolDown does not start a second
    /// chain; only Init(int) clears it.
    /// </summary>
    bool isRunCoroutine;

    // var ui
    public Text profitUnlockTxt;
    public Text profitTxt;
    public Text levelTxt;
    public Text profitUpgradeTxt;

    /// <summary>
    /// imgBarProfit shows cycle progress in Update mode and imgRunProfit replaces it when the cycle
    /// is 0.25 s or shorter; imgBarUpgrade shows progress toward the next level milestone and
    /// imgFrameUpgrade is tinted by affordability.
    /// </summary>
    public Image imgBarProfit;
    public Image imgBarUpgrade;
    public Image imgRunProfit;
    public Image imgFrameUpgrade;
    public Image imgAva;

    /// <summary>
    /// Price and level count of the next purchase in the current upgrade mode. UpgradeCoroutine
    /// subtracts this price and CheckColorUpgrade compares it with Profit, so it must be recomputed
    /// after the level, Profit or the mode changes.
    /// </summary>
    public ReturnGetPriceUpgrade returnPrice;

    /// <summary>
    /// Seconds per production cycle, written by GetCoolDown and floored at 0.08. It stays 0 until
    /// GetCoolDown runs, and the 0.25 check in Update keeps the slot idle until then.
    /// </summary>
    float totalCooldown;

    /// <summary>
    /// Particle system taken from the instantiated fxUpgrade; one particle is emitted per
    /// collection and per upgrade step.
    /// </summary>
    public ParticleSystem parFx;

    /// <summary>
    /// For slots without isAuto, a cycle advances only while this is true. A finished cycle clears
    /// it, and collection, planting and elapsed-time credit set it again.
    /// </summary>
    private bool isRunning = false;

    /// <summary>
    /// Passed to the audio controller for the coin and collect sounds of this slot.
    /// </summary>
    public AudioSource audi;

    /// <summary>
    /// Profit produced but not yet collected, kept in the slot data; setting it also rewrites
    /// profitTxt.
    /// </summary>
    public double currentProfit {
        get {
            return GameManager.Instance.listGroundData.data[indexGround].currentProfit;
        }
        set {
            GameManager.Instance.listGroundData.data[indexGround].currentProfit = value;
            profitTxt.text = GameManager.Instance.GetTextUnit(value);
        }
    }

    /// <summary>
    /// Setting the level stores it, updates levelTxt and sets imgBarUpgrade to how far the level
    /// has moved toward the next entry of baseProduct.levelDecreaseCoolDown. The loop takes the
    /// first entry above the value, so the array is read as ascending.
    /// </summary>
    public int currentLevel {
        get {
            return GameManager.Instance.listGroundData.data[indexGround].levelProduct;
        }
        set {
            GameManager.Instance.listGroundData.data[indexGround].levelProduct = value;
            levelTxt.text = value.ToString();
            // At or past the last milestone L, the bar fills toward the next multiple of 100: the
            // first span is 100 − L % 100 levels, after that it shows value % 100 out of 100. With
            // L = 150, level 170 gives 20 / 50 = 0.4 and level 220 gives 20 / 100 = 0.2.
            if (value >= baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1]) {
                if ((value - baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1]) < (100 - baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1] % 100)) {
                    imgBarUpgrade.fillAmount = (value - baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1]) / (float)(100 - baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1] % 100);
                }
                else {
                    imgBarUpgrade.fillAmount = (value % 100) / 100.0f;
                }
            }
            else {
                // Below the last milestone the fill is the position between the previous milestone
                // and the first one above the value. With milestones 10, 25, 50, level 5 gives 5 /
                // 10 = 0.5 and level 30 gives (30 − 25) / (50 − 25) = 0.2; a level equal to a
                // milestone gives 0.
                for (int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
                    if (value < baseProduct.levelDecreaseCoolDown[i]) {
                        if (i == 0) {
                            imgBarUpgrade.fillAmount = value / (float)baseProduct.levelDecreaseCoolDown[0];
                        }
                        else {
                            imgBarUpgrade.fillAmount = (value - baseProduct.levelDecreaseCoolDown[i - 1]) / (float)(baseProduct.levelDecreaseCoolDown[i] - baseProduct.levelDecreaseCoolDown[i - 1]);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores a slot that already has a product: looks up the product, builds its ground and crop
    /// objects, recomputes cycle time, profit and upgrade price, then credits timeNew seconds of
    /// elapsed time. Returns the amount from SetProfitAfterTime, which also becomes the waiting
    /// profit.
    /// </summary>
    public double Init (string productId, double timeNew) {
        baseProduct = GameManager.Instance.GetBaseProduct(productId);
        indexGround = baseProduct.indexGround;

        objLock.gameObject.SetActive(false);
        objUpgrade.SetActive(false);
        objReset.SetActive(false);
        objNormal.SetActive(true);

        // The self-assignment runs the setter so that levelTxt and imgBarUpgrade show the saved
        // level.
        currentLevel = currentLevel;

        imgAva.sprite = baseProduct.iconGroundSpr;
        // The ground is parented to this slot's position and centred on it.
        GameObject ground = Instantiate(GameManager.Instance.ground, GameManager.Instance.positionGround[indexGround]);
        ground.transform.localPosition = Vector3.zero;
        groundSpr = ground.GetComponent<SpriteGround>();

        // The product's object becomes a child of the ground, so hiding the ground also hides the
        // crop.
        GameObject crop = Instantiate(baseProduct.Obj, groundSpr.transform);
        crop.transform.localPosition = Vector3.zero;

        groundSpr.Init(crop);

        // The product's DataZiggProduct entry selects the ground look and bootsValue. Below 5 it
        // uses StartBootsQuality[index − 1] and one image per index; from 5 on, bootsValue grows
        // by speedBoots per step and the image alternates.
        DataZiggProduct dataZigg = GameManager.Instance.GetDataZigg(baseProduct.idProduct);

        if(dataZigg.index < 5)
        {
            // The plain unlock value uses the product's own ground sprite at full colour instead
            // of a quality image.
            if(dataZigg.index == (int)IndexProduct.unlock)
            {
                groundSpr.render.sprite = baseProduct.GroundSpr;
                groundSpr.render.color = Color.white;
            }
            else
            {
                // A vip quality takes priority over an id containing "golden"; anything else uses
                // the "normal" image set.
                if(GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip)
                {
                    groundSpr.ChangeImageGround(dataZigg.index - 1, "vip");
                }
                else
                {
                    if(dataZigg.idProduct.Contains("golden"))
                    {
                        groundSpr.ChangeImageGround(dataZigg.index - 1, "gold");
                    }
                    else
                    {
                        groundSpr.ChangeImageGround(dataZigg.index - 1, "normal");
                    }
                }
                
            }
            // bootsValue must be set here, before GetProfit below, because it enters the profit
            // multiplier.
            bootsValue = GameManager.Instance.StartBootsQuality[dataZigg.index - 1];
        }
        else
        {
            // From index 5 upward the bonus is linear, so index 7 gives baseBoots + 2 ×
            // speedBoots. The image is 5 − index % 2, so index 6 shows image 5 and index 7 shows
            // image 4.
            bootsValue = GameManager.Instance.baseBoots + (dataZigg.index - 5) * GameManager.Instance.speedBoots;
            if(GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip)
            {
                groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "vip");
            }
            else
            {
                if(dataZigg.idProduct.Contains("golden"))
                {
                    groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "gold");
                }
                else
                {
                    groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "normal");
                }
            }
        }

        // Both caches must be filled before SetProfitAfterTime, which divides by totalCooldown and
        // multiplies countProfit.
        GetCoolDown();
        GetProfit();

        // The effect is spawned at the crop's position but is not parented to it.
        GameObject fx = Instantiate(baseProduct.fxUpgrade, crop.transform.position, Quaternion.identity);
        parFx = fx.GetComponentInChildren<ParticleSystem>();

        // Primes returnPrice for the selected buy mode so the upgrade panel shows a price at once.
        switch (GameManager.Instance.stateUpgrade) {
            case GameManager.StateUpgrade.one:
                returnPrice = GetPriceUpgrade1();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
            case GameManager.StateUpgrade.ten:
                returnPrice = GetPriceUpgrade10();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
            case GameManager.StateUpgrade.max:
                returnPrice = GetPriceUpgradeMax();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
        }

        return SetProfitAfterTime(timeNew);
    }

    /// <summary>
    /// Sets up a locked slot: shows only the lock panel, builds an empty ground, clears the stored
    /// cycle progress and waiting profit, and shows the unlock price.
    /// </summary>
    public void Init(int index) {
        objLock.SetActive(true);
        objUpgrade.SetActive(false);
        objReset.SetActive(false);
        objNormal.SetActive(false);

        indexGround = index;
        // Lets GetCoolDown start a fresh ProfitCoroutine once a product is planted here.
        isRunCoroutine = false;

        GameObject ground = Instantiate(GameManager.Instance.ground, GameManager.Instance.positionGround[index]);
        ground.transform.localPosition = Vector3.zero;
        groundSpr = ground.GetComponent<SpriteGround>();
        // A locked slot has no crop object.
        groundSpr.Init(null);

        // With the stored progress cleared, a product planted here later starts its first cycle
        // from zero.
        GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = 0;
        countProfit = 0;
        // Goes through the setter, so both the saved value and profitTxt are reset.
        currentProfit = 0;

        // Lock image 1 when Profit already covers priceUnlock[index], image 0 otherwise; CheckLock
        // and changeToNormal repeat this test as Profit changes.
        if(GameManager.Instance.priceUnlock[index] <= GameManager.Instance.Profit) {
            groundSpr.ChangeImageLock(1);
        }
        else {
            groundSpr.ChangeImageLock(0);
        }

        profitUnlockTxt.text = GameManager.Instance.GetTextUnit(GameManager.Instance.priceUnlock[index]);
    }

    /// <summary>
    /// Refreshes the lock image of a locked slot against the current Profit and leaves planted
    /// slots alone. groundSpr is tested because only Init assigns it.
    /// </summary>
    public void CheckLock() {
        if(baseProduct == null) {
            if(GameManager.Instance.priceUnlock[indexGround] <= GameManager.Instance.Profit) {
                if(groundSpr != null) {
                    groundSpr.ChangeImageLock(1);
                }
            }
            else {
                if (groundSpr != null) {
                    groundSpr.ChangeImageLock(0);
                }
            }
        }
    }

    /// <summary>
    /// Times cycles longer than 0.25 s for slots above level 0. Auto slots always advance and
    /// manual ones only while isRunning; when a cycle completes, countProfit is added to the
    /// waiting profit.
    /// </summary>
    private void Update() {
        if (currentLevel > 0 && totalCooldown > 0.25f) {
            if (GameManager.Instance.listGroundData.data[indexGround].isAuto || isRunning) {
                GameManager.Instance.listGroundData.data[indexGround].currentCoolDown += Time.deltaTime;
                // The bar shows progress as the fraction of the cycle done, from 0 to 1.
                imgBarProfit.fillAmount = GameManager.Instance.listGroundData.data[indexGround].currentCoolDown / totalCooldown;

                if (GameManager.Instance.listGroundData.data[indexGround].currentCoolDown >= totalCooldown) {
                    isRunning = false;
                    // Progress restarts at 0 instead of carrying the remainder, so any time past
                    // totalCooldown in that frame is dropped and one cycle is credited per
                    // completion.
                    GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = 0;

                    currentProfit += countProfit;
                    profitTxt.text = GameManager.Instance.GetTextUnit(currentProfit);

                    // CoinInit runs only when the coin first appears, not on every cycle while
                    // profit is still waiting.
                    if (!coinObj.activeSelf) {
                        coinObj.SetActive(true);
                        GameManager.Instance.audioControl.CoinInit(audi);
                    }

                    if(!txtCoinObj.activeSelf) {
                        txtCoinObj.SetActive(true);
                    }

                    // A manual slot hides its bar and waits for OnClickNormal; an auto slot keeps
                    // the bar visible and carries on.
                    if(!GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                        if(barObj.activeSelf) {
                            barObj.SetActive(false);
                        }
                    }
                    else {
                        if (!barObj.activeSelf) {
                            barObj.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlock tap, acted on only when Profit covers priceUnlock for this slot and the game is in
    /// normal state. It does not change Profit here; it marks the slot's fixed product as unlocked
    /// and then hands the slot to choseProductControl.
    /// </summary>
    public void OnClickLock() {
        if(GameManager.Instance.priceUnlock[indexGround] <= GameManager.Instance.Profit) {
            if (GameManager.Instance.stateGame == GameManager.StateGame.normal) {
                int index = 0;
                // Slots 0 to 8 each map to a fixed product id; any other slot keeps index 0, the
                // first entry.
                switch (indexGround) {
                    case 0:
                        index = GameManager.Instance.GetIndexDataZigg("californiakush");
                        break;
                    case 1:
                        index = GameManager.Instance.GetIndexDataZigg("skywalkerOG");
                        break;
                    case 2:
                        index = GameManager.Instance.GetIndexDataZigg("blueDream");
                        break;
                    case 3:
                        index = GameManager.Instance.GetIndexDataZigg("lighttheDark");
                        break;
                    case 4:
                        index = GameManager.Instance.GetIndexDataZigg("marsOG");
                        break;
                    case 5:
                        index = GameManager.Instance.GetIndexDataZigg("blueCheese");
                        break;
                    case 6:
                        index = GameManager.Instance.GetIndexDataZigg("blueberryCake");
                        break;
                    case 7:
                        index = GameManager.Instance.GetIndexDataZigg("grapeApe");
                        break;
                    case 8:
                        index = GameManager.Instance.GetIndexDataZigg("maviWowie");
                        break;
                }

                // Only a product still at index 0 is promoted: set to the unlock value, removed
                // from listLock, counted in CountProductUnlock and given 1 in normal[0] to
                // normal[3]. A product already past 0 is not counted again.
                if (GameManager.Instance.dataConfig.dataZiggProducts[index].index == 0) {
                    GameManager.Instance.dataConfig.dataZiggProducts[index].index = (int)IndexProduct.unlock;
                    if (GameManager.Instance.listLock.Contains(GameManager.Instance.GetBaseProduct(GameManager.Instance.dataConfig.dataZiggProducts[index].idProduct))) {
                        GameManager.Instance.listLock.Remove(GameManager.Instance.GetBaseProduct(GameManager.Instance.dataConfig.dataZiggProducts[index].idProduct));
                    }
                    GameManager.Instance.CountProductUnlock++;
                    for (int i = 0; i < 4; i++) {
                        GameManager.Instance.dataConfig.dataZiggProducts[index].normal[i] = 1;
                    }
                }

                GameManager.Instance.choseProductControl.Init(indexGround);

                // Reaching slot 3 shows the rate popup unless the "rate" PlayerPrefs key holds a
                // non-zero value.
                if(indexGround == 3) {
                    if(PlayerPrefs.GetInt("rate", 0) == 0) {
                        GameManager.Instance.popupRate.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the waiting profit on tap and does nothing while it is 0. In normal state the
    /// amount goes to Profit, ProfitTotal and profitEarn and may grant experience; in other states
    /// it goes only to totalProfitHigh.
    /// </summary>
    public void OnClickNormal() {
        if (currentProfit > 0) {
            groundSpr.ChangeAnimation();
            GameManager.Instance.audioControl.Collected(audi, baseProduct.indexCollect);
            GameManager.Instance.audioControl.SplotCollect();

            if (GameManager.Instance.stateGame == GameManager.StateGame.normal) {
                GameManager.Instance.Profit += currentProfit;
                GameManager.Instance.ProfitTotal += currentProfit;
                GameManager.Instance.dataConfig.profitEarn += currentProfit;
                GameManager.Instance.InitCoin(coinObj.transform);

                // Experience chance per collection, using the exclusive upper bound of int
                // Random.Range: 1 in 11 when scaleExp is 1. Otherwise 1 in 9, 5 or 7 depending on
                // whether dieuhoa1, dieuhoa2 or dieuhoa3, checked in that order, has
                // unlockDecoration 2, and no chance if none does.
                if(GameManager.Instance.dataConfig.scaleExp == 1) {
                    if(Random.Range(0,11) == 0) {
                        GameManager.Instance.CollectExp(transform, 5);
                    }
                }
                else {
                    if (GameManager.Instance.GetBaseDecoration("dieuhoa1").unlockDecoration == 2) {
                        if(Random.Range(0,9) == 0) {
                            GameManager.Instance.CollectExp(transform, 5);
                        }
                    }
                    else {
                        if (GameManager.Instance.GetBaseDecoration("dieuhoa2").unlockDecoration == 2) {
                            if(Random.Range(0,5) == 0) {
                                GameManager.Instance.CollectExp(transform, 5);
                            }
                        }
                        else if (GameManager.Instance.GetBaseDecoration("dieuhoa3").unlockDecoration == 2) {
                            if (Random.Range(0, 7) == 0) {
                                GameManager.Instance.CollectExp(transform, 5);
                            }
                        }
                    }
                }
            }
            else {
                // Outside normal state there is no coin animation and no experience roll.
                GameManager.Instance.totalProfitHigh += currentProfit;
            }

            GameManager.Instance.CreateBox(coinObj.transform);
            // Clearing the profit and setting isRunning start the next cycle of a manual slot.
            currentProfit = 0;
            isRunning = true;
            parFx.Emit(1);

            if (coinObj.activeSelf) {
                coinObj.SetActive(false);
            }

            if (txtCoinObj.activeSelf) {
                txtCoinObj.SetActive(false);
            }

            // The bar is shown again because a new cycle is now running.
            if (!barObj.activeInHierarchy) {
                barObj.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Reset-mode tap: each tap spends one of the countRes taps set by ChangeToReset and spawns a
    /// box and a reset object. The last tap plays "Disappear" instead of the normal animation, and
    /// taps at 0 do nothing.
    /// </summary>
    public void OnClickReset() {
        if (baseProduct != null && countRes > 0) {
            countRes -= 1;
            GameManager.Instance.audioControl.SplotHarvest();
            GameManager.Instance.CreateBox(coinObj.transform);
            if (countRes > 0) {
                groundSpr.ChangeAnimation();
            }
            else {
                groundSpr.animator.Play("Disappear");
            }
            // The reset object uses the product icon and starts at the coin's position.
            GameManager.Instance.InitResetObj(baseProduct.iconGroundSpr, coinObj.transform.position, false);
        }
    }

    /// <summary>
    /// Plants _baseProduct on this slot at level 1: recomputes caches, advances
    /// indexOpenLastGround, stores the product id, builds the crop, sets the ground look and
    /// bootsValue, resets the progress UI and shows the panel for the current game state.
    /// </summary>
    public void PlantCallBack(BaseProduct _baseProduct) {
        baseProduct = _baseProduct;
        currentLevel = 1;
        objLock.gameObject.SetActive(false);
        GameManager.Instance.audioControl.SplotUnlock();

        GetCoolDown();
        GetProfit();

        // indexOpenLastGround only moves forward; it becomes one past this slot when this slot is
        // at or beyond it.
        if(baseProduct.indexGround >= GameManager.Instance.dataConfig.indexOpenLastGround) {
            GameManager.Instance.dataConfig.indexOpenLastGround = baseProduct.indexGround + 1;
            
            // Opening the sixth slot builds the mission list once: six missions, with baseMission
            // 101 for entries 2 and 3, 102 for 4 and 5, and the ListMission default for 0 and 1.
            if(baseProduct.indexGround + 1 >= 6) {
                if(GameManager.Instance.dataConfig.listMission.Count == 0) {
                    GameManager.Instance.uIControl.btnMissionObj.SetActive(true);
                    for(int i = 0; i < 6; i++) {
                        ListMission mission = new ListMission();
                        if(i == 2 || i == 3) {
                            mission.baseMission = 101;
                        } else if(i == 4 || i == 5) {
                            mission.baseMission = 102;
                        }
                        GameManager.Instance.dataConfig.listMission.Add(mission);
                        GameManager.Instance.CreateMission(i);
                    }
                }
            }
        }

        // Links the product to this slot in the saved slot data before UnlockGround runs.
        GameManager.Instance.listGroundData.data[indexGround].idProduct = baseProduct.idProduct;

        GameManager.Instance.UnlockGround(indexGround);

        GameObject crop = Instantiate(baseProduct.Obj, groundSpr.transform);
        crop.transform.localPosition = Vector3.zero;
        groundSpr.Init(crop);

        // Same ground-look and bootsValue rules as in Init(string, double).
        DataZiggProduct dataZigg = GameManager.Instance.GetDataZigg(baseProduct.idProduct);

        if (dataZigg.index < 5) {
            if (dataZigg.index == (int)IndexProduct.unlock) {
                groundSpr.render.sprite = baseProduct.GroundSpr;
                groundSpr.render.color = Color.white;
            }
            else {
                if (GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip) {
                    groundSpr.ChangeImageGround(dataZigg.index - 1, "vip");
                }
                else {
                    if (dataZigg.idProduct.Contains("golden")) {
                        groundSpr.ChangeImageGround(dataZigg.index - 1, "gold");
                    }
                    else {
                        groundSpr.ChangeImageGround(dataZigg.index - 1, "normal");
                    }
                }
            }
            bootsValue = GameManager.Instance.StartBootsQuality[dataZigg.index - 1];
        }
        else {
            bootsValue = GameManager.Instance.baseBoots + (dataZigg.index - 5) * GameManager.Instance.speedBoots;
            if (GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip) {
                groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "vip");
            }
            else {
                if (dataZigg.idProduct.Contains("golden")) {
                    groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "gold");
                }
                else {
                    groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "normal");
                }
            }
        }

        // A new slot starts with an empty bar and nothing waiting; isRunning lets the first cycle
        // begin without a tap.
        imgBarProfit.fillAmount = 0;
        profitTxt.text = GameManager.Instance.GetTextUnit(0);
        isRunning = true;

        GameObject fx = Instantiate(baseProduct.fxUpgrade, crop.transform.position, Quaternion.identity);
        parFx = fx.GetComponentInChildren<ParticleSystem>();

        imgBarUpgrade.fillAmount = 0;
        imgAva.sprite = baseProduct.iconGroundSpr;

        levelTxt.text = 1.ToString();
        coinObj.SetActive(false);
        txtCoinObj.SetActive(false);
        barObj.SetActive(true);

        switch (GameManager.Instance.stateUpgrade) {
            case GameManager.StateUpgrade.one:
                returnPrice = GetPriceUpgrade1();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
            case GameManager.StateUpgrade.ten:
                returnPrice = GetPriceUpgrade10();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
            case GameManager.StateUpgrade.max:
                returnPrice = GetPriceUpgradeMax();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            break;
        }

        // Shows the panel for the current game state, as ChangeOnAnimationProduct does.
        switch (GameManager.Instance.stateGame) {
            case GameManager.StateGame.normal:
                objUpgrade.SetActive(false);
                objNormal.SetActive(true);
                objReset.SetActive(false);
                break;
            case GameManager.StateGame.upgrade:
                objUpgrade.SetActive(true);
                objNormal.SetActive(false);
                objReset.SetActive(false);
                break;
            case GameManager.StateGame.reset:
                objUpgrade.SetActive(false);
                objNormal.SetActive(false);
                objReset.SetActive(true);
                break;
        }
        GameManager.Instance.ShowProfitsPerSeconds();

        // From the sixth slot on, the reset button may be activated. At tutorial step 10 a
        // tutorial message and a pointer to the reset button appear, and following it runs
        // ResetObj, moves to step 11 and reveals the daily bonus, settings and rank buttons.
        if(indexGround >= 5) {
            if(!GameManager.Instance.uIControl.btnResetObj.activeInHierarchy) {
                GameManager.Instance.CheckActiveReset();
            }

            if(GameManager.Instance.dataConfig.indexTur == 10) {
                GameManager.Instance.audioControl.misionSource.Play();

                GameManager.Instance.uIControl.NVTut2.gameObject.SetActive(true);

                GameManager.Instance.uIControl.txtTut2.text = "Then advance 6th crop, you can go to the center city to buy profit, you can get seed !!";

                StartCoroutine(GameManager.Instance.hideGameObject(GameManager.Instance.uIControl.animNV2));

                GameManager.Instance.uIControl.buttonTur.Init(GameManager.Instance.uIControl.btnResetObj.transform, () => {
                    GameManager.Instance.ResetObj();
                    GameManager.Instance.dataConfig.indexTur = 11;
                    GameManager.Instance.uIControl.btndailyBonus.gameObject.SetActive(true);
                    GameManager.Instance.uIControl.btnSetting.gameObject.SetActive(true);
                    GameManager.Instance.uIControl.btnRank.SetActive(true);
                });
            }
        }
    }

    /// <summary>
    /// Percentage bonus taken from the product's DataZiggProduct index; GetProfit adds bootsValue /
    /// 100 to its bonus factor.
    /// </summary>
    double bootsValue = 0;

    /// <summary>
    /// Recomputes the ground image and bootsValue from the current DataZiggProduct entry, as Init
    /// does. countProfit keeps its old value until GetProfit runs again.
    /// </summary>
    public void changeBootsValue() {
        if(baseProduct != null) {
            if(!string.IsNullOrEmpty(baseProduct.idProduct)) {
                DataZiggProduct dataZigg = GameManager.Instance.GetDataZigg(baseProduct.idProduct);

                if (dataZigg.index < 5) {
                    if (dataZigg.index == (int)IndexProduct.unlock) {
                        groundSpr.render.sprite = baseProduct.GroundSpr;
                        groundSpr.render.color = Color.white;
                    }
                    else {
                        if (GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip) {
                            groundSpr.ChangeImageGround(dataZigg.index - 1, "vip");
                        }
                        else {
                            if (dataZigg.idProduct.Contains("golden")) {
                                groundSpr.ChangeImageGround(dataZigg.index - 1, "gold");
                            }
                            else {
                                groundSpr.ChangeImageGround(dataZigg.index - 1, "normal");
                            }
                        }
                    }
                    bootsValue = GameManager.Instance.StartBootsQuality[dataZigg.index - 1];
                }
                else {
                    bootsValue = GameManager.Instance.baseBoots + (dataZigg.index - 5) * GameManager.Instance.speedBoots;
                    if (GameManager.Instance.GetBaseProduct(dataZigg.idProduct).qualityItem == Quality.vip) {
                        groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "vip");
                    }
                    else {
                        if (dataZigg.idProduct.Contains("golden")) {
                            groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "gold");
                        }
                        else {
                            groundSpr.ChangeImageGround(5 - dataZigg.index % 2, "normal");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Price of one level. With S(n) = baseValue1 × (r^n − 1) / ((r − 1) × r) × (100 − saleUpgrade)
    /// / 100, the price is S(level + 1) − S(level), where r is baseValue2[0] before any reset and
    /// baseValue2[1] after. For example, with baseValue1 10, r 2, level 3 and saleUpgrade 0: 75 −
    /// 35 = 40, which is 10 × 2².
    /// </summary>
    public ReturnGetPriceUpgrade GetPriceUpgrade1() {
        ReturnGetPriceUpgrade tmp = new ReturnGetPriceUpgrade();

        tmp.level = 1;

        tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + 1) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);

        return tmp;
    }

    /// <summary>
    /// Price of buying up to the next multiple of 10, but never past the next milestone, so the
    /// exact-equality milestone checks in UpgradeCoroutine always see it. With milestones 10, 25,
    /// 50, level 23 gets 10 − 3 = 7 levels, cut to 25 − 23 = 2; level 60, past the last milestone,
    /// buys 10. The price is S(level + n) − S(level) as in GetPriceUpgrade1.
    /// </summary>
    public ReturnGetPriceUpgrade GetPriceUpgrade10() {
        ReturnGetPriceUpgrade tmp = new ReturnGetPriceUpgrade();

        int countLevelRest = 10;
        // temp is the distance to the next multiple of 10; from an exact multiple it is a full 10.
        int temp = currentLevel % 10;
        temp = 10 - temp;

        if(countLevelRest >= temp) {
            countLevelRest = temp;
        }

        for(int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
            if(currentLevel < baseProduct.levelDecreaseCoolDown[i]) {
                if(baseProduct.levelDecreaseCoolDown[i] - currentLevel <= countLevelRest) {
                    countLevelRest = baseProduct.levelDecreaseCoolDown[i] - currentLevel;
                }
                tmp.level = countLevelRest;
                tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + countLevelRest) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);

                return tmp;
            }
        }

        tmp.level = countLevelRest;

        tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + countLevelRest) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);
        return tmp;
    }

    /// <summary>
    /// Shows or hides the slot's ground and panels. Hiding turns off the ground and all four
    /// panels; showing turns the ground back on and then the panel for the current game state, or
    /// the lock panel when nothing is planted. Each SetActive call runs only when the state
    /// differs.
    /// </summary>
    public void ChangeOnAnimationProduct(bool value) {
        if(groundSpr != null) {
            if(groundSpr.gameObject.activeInHierarchy != value) {
                groundSpr.gameObject.SetActive(value);
            }

            if(!value) {
                if (objLock.activeInHierarchy) {
                    objLock.SetActive(false);
                }

                if (objNormal.activeInHierarchy) {
                    objNormal.SetActive(false);
                }

                if (objUpgrade.activeInHierarchy) {
                    objUpgrade.SetActive(false);
                }

                if (objReset.activeInHierarchy) {
                    objReset.SetActive(false);
                }
            }
            else {
                if (baseProduct != null) {
                    switch (GameManager.Instance.stateGame) {
                        case GameManager.StateGame.normal:
                            if (!objNormal.activeInHierarchy) {
                                objNormal.SetActive(true);
                            }

                            if (objUpgrade.activeInHierarchy) {
                                objUpgrade.SetActive(false);
                            }

                            if (objReset.activeInHierarchy) {
                                objReset.SetActive(false);
                            }
                            break;
                        case GameManager.StateGame.upgrade:
                            if (objNormal.activeInHierarchy) {
                                objNormal.SetActive(false);
                            }

                            if (!objUpgrade.activeInHierarchy) {
                                objUpgrade.SetActive(true);
                            }

                            if (objReset.activeInHierarchy) {
                                objReset.SetActive(false);
                            }
                            break;
                        case GameManager.StateGame.reset:
                            if (objNormal.activeInHierarchy) {
                                objNormal.SetActive(false);
                            }

                            if (objUpgrade.activeInHierarchy) {
                                objUpgrade.SetActive(false);
                            }

                            if (!objReset.activeInHierarchy) {
                                objReset.SetActive(true);
                            }
                            break;
                    }
                }
                else {
                    if (!objLock.activeInHierarchy) {
                        objLock.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Taps left in reset mode; ChangeToReset sets it to 4 and OnClickReset counts it down.
    /// CheckCountReset reports 0 for a locked slot whatever the counter holds.
    /// </summary>
    int countRes = 0;
    public int CheckCountReset() {
        if(baseProduct == null) {
            return 0;
        }
        return countRes;
    }

    /// <summary>
    /// Price of as many levels as Profit can buy. Solving S(t) − S(level) = budget for t gives t =
    /// log_r(budget × r × (r − 1) / baseValue1 + r^level), with the budget taken as Profit × (1 +
    /// saleUpgrade / 100). For example, with baseValue1 10, r 2, level 3, Profit 100 and no sale,
    /// log₂(28) ≈ 4.81, so 1 level for 40, since 2 levels would cost 120.
    /// </summary>
    public ReturnGetPriceUpgrade GetPriceUpgradeMax() {
        ReturnGetPriceUpgrade tmp = new ReturnGetPriceUpgrade();

        double t;
        // Math.Log with a second argument takes the logarithm to base r.
        t = System.Math.Log(GameManager.Instance.Profit * (1 + (GameManager.Instance.listGroundData.data[indexGround].saleUpgrade / 100)) * (baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * (baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) / baseProduct.baseValue1 + System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel), baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]);

        // The cast truncates, keeping only whole affordable levels.
        int countLevelRest = (int)(t - currentLevel);

        // When nothing is affordable the result falls back to one level, so the panel still shows
        // the next price.
        if (countLevelRest == 0 || GameManager.Instance.Profit == 0) {
            countLevelRest = 1;
            tmp.level = countLevelRest;

            tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + countLevelRest) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);

            return tmp;
        }

        // Below the last milestone the count is capped so the purchase stops exactly on the next
        // milestone.
        for (int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
            if (currentLevel < baseProduct.levelDecreaseCoolDown[i]) {
                if (baseProduct.levelDecreaseCoolDown[i] - currentLevel <= countLevelRest) {
                    countLevelRest = baseProduct.levelDecreaseCoolDown[i] - currentLevel;
                }
                tmp.level = countLevelRest;

                tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + countLevelRest) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);
                return tmp;
            }
        }

        // Past the last milestone the count is capped at the next multiple of 100, so level 230
        // with 150 affordable levels buys 70.
        int temp = currentLevel % 100;
        temp = 100 - temp;

        if (temp <= countLevelRest) {
            countLevelRest = temp;
        }

        tmp.level = countLevelRest;

        tmp.price = baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel + countLevelRest) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100) - baseProduct.baseValue1 * (System.Math.Pow(baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1], currentLevel) - 1) / ((baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] - 1) * baseProduct.baseValue2[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1]) * ((100 - GameManager.Instance.listGroundData.data[indexGround].saleUpgrade) / 100);

        return tmp;
    }

    /// <summary>
    /// Cycle length is firstTimeCoolDown × (1 − (cutTime + tmp) / 100) / scaleRainbow, where tmp is
    /// (100 − cutTime) scaled by CutAllTime / 100, so the shared cut applies to what the slot's own
    /// cut left. With cutTime 20, CutAllTime 0 and scaleRainbow 1, a 10 s base gives 8 s. Locked
    /// slots return 100 and change nothing.
    /// </summary>
    public float GetCoolDown() {
        if(baseProduct == null) {
            return 100f;
        }

        float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
        tmp *= GameManager.Instance.CutAllTime / 100;

        totalCooldown = baseProduct.firstTimeCoolDown * ((float)(1 - ((GameManager.Instance.listGroundData.data[indexGround].cutTime + tmp) / 100))) / (float)GameManager.Instance.scaleRainbow;

        // At 0.25 s or less, production moves from Update to ProfitCoroutine and its progress
        // image replaces the bar. The coroutine is started once and the stored progress is
        // cleared.
        if (totalCooldown <= 0.25f) {
            imgBarProfit.gameObject.SetActive(false);
            imgRunProfit.gameObject.SetActive(true);
            if(!isRunCoroutine) {
                isRunCoroutine = true;
                StartCoroutine(ProfitCoroutine());
                GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = 0;
            }
        }
        else {
            imgBarProfit.gameObject.SetActive(true);
            imgRunProfit.gameObject.SetActive(false);
        }
        // The 0.08 s floor is applied after the mode is chosen, so a very short cycle still uses
        // coroutine mode but waits at least 0.08 s per pass.
        if(totalCooldown <= 0.08f ) {
            totalCooldown = 0.08f;
        }
        return totalCooldown;
    }

    /// <summary>
    /// Profit per cycle is the product of the gem scale (0 counts as 1), baseProfit (index 0 before
    /// any reset, 1 after), the slot's ScaleProfit, ScaleAllProfit, the level, the bonus 1 +
    /// bootsValue / 100 + Seed × PowerSeedBonus / 100, and the cloud, loa and rainbow scales. With
    /// baseProfit 2, level 10, bootsValue 20, no seeds and all scales 1, the result is 2 × 10 × 1.2
    /// = 24. scaleRainbow also divides the cycle time in GetCoolDown, so profit per second grows
    /// with its square.
    /// </summary>
    public double GetProfit() {
        if (baseProduct == null) {
            return 0;
        }

        countProfit = (GameManager.Instance.dataConfig.scaleProfitGem == 0 ? 1 : GameManager.Instance.dataConfig.scaleProfitGem) * baseProduct.baseProfit[GameManager.Instance.dataConfig.countReset == 0 ? 0 : 1] * GameManager.Instance.listGroundData.data[indexGround].ScaleProfit * GameManager.Instance.ScaleAllProfit * currentLevel * (1 + bootsValue / 100 + (GameManager.Instance.Seed * GameManager.Instance.PowerSeedBonus) / 100) * GameManager.Instance.scaleCloud * GameManager.Instance.scaleLoa * GameManager.Instance.scaleRainbow;
        return countProfit;
    }

    /// <summary>
    /// White frame when Profit covers returnPrice, gray otherwise; a locked slot keeps its frame
    /// unchanged.
    /// </summary>
    public void CheckColorUpgrade() {
        if(baseProduct != null) {
            if (returnPrice.price <= GameManager.Instance.Profit) {
                imgFrameUpgrade.color = Color.white;
            }
            else {
                imgFrameUpgrade.color = Color.gray;
            }
        }
    }

    /// <summary>
    /// Recomputes returnPrice and its text for the selected mode and re-tints the frame.
    /// UpgradeCoroutine calls it for every slot after a max-mode purchase because Profit drops.
    /// </summary>
    public void ChangeTypeUpgrade() {
        if (baseProduct != null) {
            switch (GameManager.Instance.stateUpgrade) {
                case GameManager.StateUpgrade.one:
                    returnPrice = GetPriceUpgrade1();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                    CheckColorUpgrade();
                    break;
                case GameManager.StateUpgrade.ten:
                    returnPrice = GetPriceUpgrade10();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                    CheckColorUpgrade();
                    break;
                case GameManager.StateUpgrade.max:
                    returnPrice = GetPriceUpgradeMax();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                    CheckColorUpgrade();
                    break;
            }
        }
    }

    /// <summary>
    /// Switches a planted slot to the upgrade panel and hides its ground; a locked slot only shows
    /// lock image 0. Animator speed 4.5 comes from ChangeToHigh and is set back to 1. Only the max
    /// price is recomputed here because it is the only one that depends on Profit.
    /// </summary>
    public void ChangeToUpgrade() {
        if(baseProduct == null) {
            groundSpr.ChangeImageLock(0);
        }
        else {
            if (groundSpr.animator.speed == 4.5f) {
                groundSpr.animator.speed = 1;
            }

            objNormal.SetActive(false);

            if(objReset.activeInHierarchy) {
                objReset.SetActive(false);
            }

            groundSpr.gameObject.SetActive(false);
            objUpgrade.SetActive(true);

            if(GameManager.Instance.stateUpgrade == GameManager.StateUpgrade.max) {
                returnPrice = GetPriceUpgradeMax();
                profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
            }

            CheckColorUpgrade();
        }
    }

    /// <summary>
    /// Returns to the normal view; a locked slot only re-evaluates its lock image against Profit.
    /// </summary>
    public void changeToNormal() {
        if(baseProduct == null) {
            if(GameManager.Instance.priceUnlock[indexGround] <= GameManager.Instance.Profit) {
                groundSpr.ChangeImageLock(1);
            }
            else {
                groundSpr.ChangeImageLock(0);
            }
        }
        else {
            if (groundSpr.animator.speed == 4.5f) {
                groundSpr.animator.speed = 1;
            }

            objNormal.SetActive(true);
            groundSpr.gameObject.SetActive(true);
            objUpgrade.SetActive(false);

            if (objReset.activeInHierarchy) {
                objReset.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Planted slots show the normal panel with the ground animator at 4.5 times speed;
    /// ChangeToUpgrade and changeToNormal set it back to 1.
    /// </summary>
    public void ChangeToHigh() {
        if (baseProduct == null) {
            groundSpr.ChangeToHigh();
        }
        else {
            groundSpr.animator.speed = 4.5f;

            objNormal.SetActive(true);
            groundSpr.gameObject.SetActive(true);
            objUpgrade.SetActive(false);

            if (objReset.activeInHierarchy) {
                objReset.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Locked slots show the lock with image 0 and no other panel; planted slots get the reset
    /// panel.
    /// </summary>
    public void ChangeToReset() {
        if(baseProduct == null) {
            objLock.SetActive(true);
            groundSpr.ChangeImageLock(0);

            objNormal.SetActive(false);
            groundSpr.gameObject.SetActive(true);
            objUpgrade.SetActive(false);
            objReset.SetActive(false);
        }
        else {
            // Four taps are allowed, and the fourth plays the "Disappear" animation in
            // OnClickReset.
            countRes = 4;
            objNormal.SetActive(false);
            groundSpr.gameObject.SetActive(true);
            objUpgrade.SetActive(false);
            objReset.SetActive(true);
        }
    }

    /// <summary>
    /// Starting it by name lets UpgradeProductOut stop it, because StopCoroutine(string) finds only
    /// coroutines started by name.
    /// </summary>
    public void UpgradeProductOn() {
        StartCoroutine("UpgradeCoroutine");
    }

    public void UpgradeProductOut() {
        StopCoroutine("UpgradeCoroutine");
    }

    /// <summary>
    /// Production loop for cycles of 0.25 s or less: each pass waits totalCooldown, then adds
    /// countProfit if the slot is running. Manual slots stop after one cycle until collected, and
    /// no stored progress is kept in this mode.
    /// </summary>
    private IEnumerator ProfitCoroutine() {
        yield return new WaitForSeconds(totalCooldown);

        // An auto slot always runs, even if a manual cycle had stopped it earlier.
        if(!isRunning && GameManager.Instance.listGroundData.data[indexGround].isAuto) {
            isRunning = true;
        }

        if (isRunning) {
            currentProfit += countProfit;
            if (!coinObj.activeSelf) {
                coinObj.SetActive(true);
                GameManager.Instance.audioControl.CoinInit(audi);
            }

            if(!txtCoinObj.activeSelf) {
                txtCoinObj.SetActive(true);
            }

            if (!GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                isRunning = false;

                if (barObj.activeInHierarchy) {
                    barObj.SetActive(false);
                }
            }
            else {
                if(!barObj.activeInHierarchy) {
                    barObj.SetActive(true);
                }
            }
        }
        else {
            // An idle manual slot keeps its bar hidden while it waits for a tap.
            if (barObj.activeInHierarchy) {
                barObj.SetActive(false);
            }
        }

        // Each pass starts a new coroutine instead of looping, so the next wait reads the current
        // totalCooldown. The chain lasts as long as Unity keeps running coroutines on this
        // component.
        StartCoroutine(ProfitCoroutine());
    }

    /// <summary>
    /// Buys returnPrice at once, then after 0.7 s keeps buying every 0.06 s while Profit covers the
    /// next price, until UpgradeProductOut stops it. Each step adds returnPrice.level levels,
    /// applies any milestone reached, refreshes cycle time and profit, pays the price computed
    /// before the step, then computes the next price.
    /// </summary>
    private IEnumerator UpgradeCoroutine() {
        if (GameManager.Instance.Profit >= returnPrice.price) {
            currentLevel += returnPrice.level;

            // Milestones are found by exact equality, which holds because the buy counts stop on
            // every milestone and every multiple of 100. Past the last milestone, every multiple
            // of 100 applies baseLevels[level / 100 + 1] while that index is below 34, and doubles
            // ScaleProfit after that.
            if (currentLevel > baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1]) {
                if(currentLevel % 100 == 0) {
                    int k = currentLevel / 100;
                    if(k + 1 < 34) {
                        BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[k + 1];
                        // Type 1 cuts time: cutTime grows by (100 − cutTime) × value / 100, a
                        // share of what is still uncut. Any other type multiplies ScaleProfit by
                        // value.
                        if (milestone.type == 1) {
                            float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                            tmp *= milestone.value / 100;

                            GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                            GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "Cut " + milestone.value + " % time", 0);
                            GameManager.Instance.audioControl.GoldReach(0);
                        }
                        else {
                            GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                            GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, milestone.value + "x Profits", 0);
                            GameManager.Instance.audioControl.GoldReach(0);
                        }
                    }
                    else {
                        GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= 2;
                        GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "2x Profits", 0);
                        GameManager.Instance.audioControl.GoldReach(0);
                    }
                }
            }
            else {
                // Below the last milestone, reaching levelDecreaseCoolDown[i] applies
                // baseLevels[i].
                for (int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
                    if(currentLevel == baseProduct.levelDecreaseCoolDown[i]) {
                        BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[i];
                        if (milestone.type == 1) {
                            float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                            tmp *= milestone.value / 100;

                            GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                            GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "Cut " + milestone.value + " % time", 0);
                            GameManager.Instance.audioControl.GoldReach(0);
                        }
                        else {
                            GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                            GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, milestone.value + "x Profits", 0);
                            GameManager.Instance.audioControl.GoldReach(0);
                        }
                    }
                }
            }

            // The caches are refreshed before paying so the new bonus takes effect at once;
            // returnPrice still holds the price of the step just taken.
            GetCoolDown();
            GetProfit();
            GameManager.Instance.Profit -= returnPrice.price;
            switch (GameManager.Instance.stateUpgrade) {
                case GameManager.StateUpgrade.one:
                    returnPrice = GetPriceUpgrade1();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                    break;
                case GameManager.StateUpgrade.ten:
                    returnPrice = GetPriceUpgrade10();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                    break;
                case GameManager.StateUpgrade.max:
                    returnPrice = GetPriceUpgradeMax();
                    profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);

                    // A max-mode purchase lowers Profit, which changes every slot's max price, so
                    // all slots recompute.
                    for (int i = 0; i < GameManager.Instance.productControl.Length; i++) {
                        GameManager.Instance.productControl[i].ChangeTypeUpgrade();
                    }
                    break;
            }

            animationUpgrade.Play("upgrun", 0, 0);
            parFx.Emit(1);

            GameManager.Instance.ChangeAllColorButtonUpgrade();

            GameManager.Instance.ShowProfitsPerSeconds();
            GameManager.Instance.audioControl.UpGrade();
            // A 0.7 s pause separates the first purchase from the repeated ones.
            yield return new WaitForSeconds(.7f);
            // Same step as above, repeated every 0.06 s while Profit covers it.
            while (GameManager.Instance.Profit >= returnPrice.price) {

                if (GameManager.Instance.Profit >= returnPrice.price) {
                    currentLevel += returnPrice.level;

                    if (currentLevel > baseProduct.levelDecreaseCoolDown[baseProduct.levelDecreaseCoolDown.Length - 1]) {
                        if (currentLevel % 100 == 0) {
                            int k = currentLevel / 100;
                            if (k + 1 < 34) {
                                BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[k + 1];
                                if (milestone.type == 1) {
                                    float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                                    tmp *= milestone.value / 100;

                                    GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                                    GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "Cut " + milestone.value + " % time", 0);
                                    GameManager.Instance.audioControl.GoldReach(0);
                                }
                                else {
                                    GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                                    GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, milestone.value + "x Profits", 0);
                                    GameManager.Instance.audioControl.GoldReach(0);
                                }
                            }
                            else {
                                GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= 2;
                                GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "2x Profits", 0);
                                GameManager.Instance.audioControl.GoldReach(0);
                            }
                        }
                    }
                    else {
                        for (int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
                            if (currentLevel == baseProduct.levelDecreaseCoolDown[i]) {
                                BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[i];
                                if (milestone.type == 1) {
                                    float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                                    tmp *= milestone.value / 100;

                                    GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                                    GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, "Cut " + milestone.value + " % time", 0);
                                    GameManager.Instance.audioControl.GoldReach(0);
                                }
                                else {
                                    GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                                    GameManager.Instance.uIControl.ShowNoti(baseProduct.defaultGroundSpr, milestone.value + "x Profits", 0);
                                    GameManager.Instance.audioControl.GoldReach(0);
                                }
                            }
                        }
                    }
                    GetCoolDown();
                    GetProfit();
                    GameManager.Instance.Profit -= returnPrice.price;
                    switch (GameManager.Instance.stateUpgrade) {
                        case GameManager.StateUpgrade.one:
                            returnPrice = GetPriceUpgrade1();
                            profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                            break;
                        case GameManager.StateUpgrade.ten:
                            returnPrice = GetPriceUpgrade10();
                            profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);
                            break;
                        case GameManager.StateUpgrade.max:
                            returnPrice = GetPriceUpgradeMax();
                            profitUpgradeTxt.text = GameManager.Instance.GetTextUnit(returnPrice.price);

                            for (int i = 0; i < GameManager.Instance.productControl.Length; i++) {
                                GameManager.Instance.productControl[i].ChangeTypeUpgrade();
                            }
                            break;
                    }

                    animationUpgrade.Play("upgrun", 0, 0);
                    parFx.Emit(1);

                    GameManager.Instance.ChangeAllColorButtonUpgrade();

                    GameManager.Instance.ShowProfitsPerSeconds();
                    GameManager.Instance.audioControl.UpGrade();
                    yield return new WaitForSeconds(0.06f);
                }



            }
        }
    }


    /// <summary>
    /// Estimates profit over timeCount seconds at the current rate and changes no state;
    /// countProfit 24 on a 4 s cycle gives 60 over 10 s.
    /// </summary>
    public double GetProfitAfterTime(double timeCount) {
        return (countProfit * (timeCount / totalCooldown));
    }

    /// <summary>
    /// Credits timeCount seconds of elapsed time and returns the amount that becomes the new
    /// waiting profit. Auto slots first move any profit already waiting into Profit, ProfitTotal
    /// and profitEarn, then earn their cycles. Manual slots earn at most one cycle or keep what was
    /// waiting, and only these manual results are multiplied by 5 when x5Offline is set.
    /// </summary>
    public double SetProfitAfterTime(double timeCount) {
        double tmp = 0;
        
        // Fast cycles keep no stored progress, so an auto slot earns timeCount / totalCooldown
        // cycles, fraction included.
        if(totalCooldown <= 0.25f) {
            if(GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                tmp = (countProfit * (timeCount / totalCooldown));

                // The profit that was already waiting is banked directly because currentProfit is
                // overwritten with the new amount below.
                GameManager.Instance.Profit += currentProfit;
                GameManager.Instance.ProfitTotal += currentProfit;
                GameManager.Instance.dataConfig.profitEarn += currentProfit;

                if (!barObj.activeInHierarchy) {
                    barObj.SetActive(true);
                }

                if(!coinObj.activeSelf) {
                    coinObj.SetActive(true);
                }

                if(!txtCoinObj.activeSelf) {
                    txtCoinObj.SetActive(true);
                }
                isRunning = true;
            }
            else {
                if(currentProfit > 0) {
                    // Profit already waiting is kept as it is, multiplied by 5 when x5Offline is
                    // set.
                    tmp = (currentProfit * (GameManager.Instance.dataConfig.x5Offline ? 5 : 1));
                    if (barObj.activeInHierarchy) {
                        barObj.SetActive(false);
                    }

                    if (!coinObj.activeSelf) {
                        coinObj.SetActive(true);
                    }

                    if (!txtCoinObj.activeSelf) {
                        txtCoinObj.SetActive(true);
                    }
                    isRunning = false;
                }
                else {
                    // With nothing waiting, a fast manual slot earns one cycle if at least one
                    // cycle length has passed; otherwise it stays running with nothing waiting.
                    if(timeCount >= totalCooldown) {
                        tmp = (countProfit * (GameManager.Instance.dataConfig.x5Offline ? 5 : 1));
                        if (barObj.activeInHierarchy) {
                            barObj.SetActive(false);
                        }

                        if (!coinObj.activeSelf) {
                            coinObj.SetActive(true);
                        }

                        if (!txtCoinObj.activeSelf) {
                            txtCoinObj.SetActive(true);
                        }
                        isRunning = false;
                    }
                    else {
                        if (!barObj.activeInHierarchy) {
                            barObj.SetActive(true);
                        }

                        if (coinObj.activeSelf) {
                            coinObj.SetActive(false);
                        }

                        if (txtCoinObj.activeSelf) {
                            txtCoinObj.SetActive(false);
                        }
                        isRunning = true;
                    }
                }
            }
            currentProfit = tmp;
        }
        else {
            // Slow auto slots add the stored progress, keep the remainder as new progress and pay
            // whole cycles. A 4 s cycle with 1 s stored and 10 s elapsed gives 11 s, a 3 s
            // remainder (bar at 0.75) and 2 × countProfit.
            if(GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                timeCount += GameManager.Instance.listGroundData.data[indexGround].currentCoolDown;
                double tmp2 = timeCount % totalCooldown;
                GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = (float)tmp2;
                tmp = (countProfit * ((timeCount - tmp2) / totalCooldown));

                GameManager.Instance.Profit += currentProfit;
                GameManager.Instance.ProfitTotal += currentProfit;
                GameManager.Instance.dataConfig.profitEarn += currentProfit;

                isRunning = true;
                imgBarProfit.fillAmount = GameManager.Instance.listGroundData.data[indexGround].currentCoolDown / totalCooldown;
                if (!barObj.activeInHierarchy) {
                    barObj.SetActive(true);
                }

                if (!coinObj.activeSelf) {
                    coinObj.SetActive(true);
                }

                if (!txtCoinObj.activeSelf) {
                    txtCoinObj.SetActive(true);
                }
            }
            else {
                // A manual slot with profit waiting had stopped, so elapsed time adds nothing; the
                // waiting amount is kept and the bar shows full.
                if (currentProfit > 0) {
                    timeCount = totalCooldown;
                    isRunning = false;
                    tmp = currentProfit * (GameManager.Instance.dataConfig.x5Offline ? 5 : 1);
                    imgBarProfit.fillAmount = 1;
                    if (barObj.activeInHierarchy) {
                        barObj.SetActive(false);
                    }
                    if (!coinObj.activeSelf) {
                        coinObj.SetActive(true);
                    }

                    if (!txtCoinObj.activeSelf) {
                        txtCoinObj.SetActive(true);
                    }
                }
                else {
                    // Otherwise stored progress plus elapsed time either completes one cycle or
                    // becomes the new progress. For example, 1 s stored plus 2 s elapsed on a 4 s
                    // cycle leaves 3 s and a bar at 0.75.
                    timeCount += GameManager.Instance.listGroundData.data[indexGround].currentCoolDown;
                    if (timeCount / totalCooldown >= 1) {
                        timeCount = totalCooldown;
                        isRunning = false;
                        tmp = countProfit * (GameManager.Instance.dataConfig.x5Offline ? 5 : 1);
                        imgBarProfit.fillAmount = 1;
                        if (barObj.activeInHierarchy) {
                            barObj.SetActive(false);
                        }

                        if (!coinObj.activeSelf) {
                            coinObj.SetActive(true);
                        }

                        if (!txtCoinObj.activeSelf) {
                            txtCoinObj.SetActive(true);
                        }
                    }
                    else {
                        tmp = 0;
                        isRunning = true;
                        GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = (float)timeCount;
                        imgBarProfit.fillAmount = GameManager.Instance.listGroundData.data[indexGround].currentCoolDown / totalCooldown;
                        if (!barObj.activeInHierarchy) {
                            barObj.SetActive(true);
                        }

                        if (coinObj.activeSelf) {
                            coinObj.SetActive(false);
                        }

                        if (txtCoinObj.activeSelf) {
                            txtCoinObj.SetActive(false);
                        }
                    }
                }
            }
            currentProfit = tmp;
        }
        // The coin and its text follow the final waiting profit.
        if(currentProfit > 0) {
            if(!coinObj.activeSelf) {
                coinObj.SetActive(true);
                txtCoinObj.SetActive(true);
            }
        }
        else if (currentProfit == 0) {
            if (coinObj.activeSelf) {
                coinObj.SetActive(false);
                txtCoinObj.SetActive(false);
            }
        }
        return tmp;
    }

    /// <summary>
    /// Doubles the waiting profit and returns the new amount; a locked slot returns 0 and its
    /// profit is untouched.
    /// </summary>
    public double SetDoubleAds() {
        if (baseProduct != null) {
            currentProfit *= 2;
            return currentProfit;
        }

        return 0;
    }

    /// <summary>
    /// Works like SetProfitAfterTime, except earnings are added to the profit already waiting
    /// instead of banking it, x5Offline does not apply, and a manual slot with profit waiting gains
    /// nothing. Returns the new waiting profit.
    /// </summary>
    public double SetProfitAfterTimeItem(double timeCount) {
        double tmp = 0;
        
        if(totalCooldown <= 0.25f) {
            if(GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                // Fast auto slots add proportional earnings on top of what is already waiting.
                tmp = currentProfit + (countProfit * (timeCount / totalCooldown));

                if (!barObj.activeInHierarchy) {
                    barObj.SetActive(true);
                }
                isRunning = true;
            }
            else {
                if (currentProfit > 0) {
                    tmp = currentProfit;
                    if (barObj.activeInHierarchy) {
                        barObj.SetActive(false);
                    }
                    isRunning = false;
                }
                else {
                    if (!barObj.activeInHierarchy) {
                        barObj.SetActive(true);
                    }
                    isRunning = true;
                }
            }
            currentProfit = tmp;
        }
        else {
            // Slow auto slots carry the remainder into the stored progress, as in
            // SetProfitAfterTime.
            if(GameManager.Instance.listGroundData.data[indexGround].isAuto) {
                timeCount += GameManager.Instance.listGroundData.data[indexGround].currentCoolDown;
                double tmp2 = timeCount % totalCooldown;
                GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = (float)tmp2;
                tmp = currentProfit + (countProfit * ((timeCount - tmp2) / totalCooldown));

                isRunning = true;
                imgBarProfit.fillAmount = GameManager.Instance.listGroundData.data[indexGround].currentCoolDown / totalCooldown;
                if (!barObj.activeInHierarchy) {
                    barObj.SetActive(true);
                }
            }
            else {
                if (currentProfit > 0) {
                    timeCount = totalCooldown;
                    isRunning = false;
                    tmp = currentProfit;
                    imgBarProfit.fillAmount = 1;
                    if (barObj.activeInHierarchy) {
                        barObj.SetActive(false);
                    }
                }
                else {
                    timeCount += GameManager.Instance.listGroundData.data[indexGround].currentCoolDown;
                    if (timeCount / totalCooldown >= 1) {
                        timeCount = totalCooldown;
                        isRunning = false;
                        tmp = countProfit;
                        imgBarProfit.fillAmount = 1;
                        if (barObj.activeInHierarchy) {
                            barObj.SetActive(false);
                        }
                    }
                    else {
                        tmp = 0;
                        isRunning = true;
                        GameManager.Instance.listGroundData.data[indexGround].currentCoolDown = (float)timeCount;
                        imgBarProfit.fillAmount = GameManager.Instance.listGroundData.data[indexGround].currentCoolDown / totalCooldown;
                        if (!barObj.activeInHierarchy) {
                            barObj.SetActive(true);
                        }
                    }
                }
            }
            currentProfit = tmp;
        }

        if (currentProfit > 0) {
            if (!coinObj.activeSelf) {
                coinObj.SetActive(true);
                txtCoinObj.SetActive(true);
            }
        }
        else if (currentProfit == 0) {
            if (coinObj.activeSelf) {
                coinObj.SetActive(false);
                txtCoinObj.SetActive(false);
            }
        }
        return tmp;
    }

    /// <summary>
    /// Profit per second is countProfit / totalCooldown for auto slots and 0 for manual or locked
    /// ones, so 24 per 4 s cycle gives 6.
    /// </summary>
    public double GetProfitPerSeconds() {
        if (baseProduct == null) {
            return 0;
        }

        if (!GameManager.Instance.listGroundData.data[indexGround].isAuto) {
            return 0;
        }

        return (countProfit / totalCooldown);
    }

    /// <summary>
    /// Grants lv levels without payment and applies each milestone bonus it reaches. It jumps to
    /// the next milestone, or past the last one to the next multiple of 100, calls itself with the
    /// remainder, and applies the bonus after that call returns, so later milestones are applied
    /// first. It does not call GetCoolDown or GetProfit, so totalCooldown and countProfit keep
    /// their old values until those run.
    /// </summary>
    public void UpgradeLevel(int lv) {
        int lvCr = currentLevel;
        for (int i = 0; i < baseProduct.levelDecreaseCoolDown.Length; i++) {
            // With milestones 10, 25, 50, level 8 and lv 20, the method jumps to 10 with 18 left
            // and recurses to 25 with 3 left. The next call adds 3 to reach 28, then baseLevels[1]
            // and baseLevels[0] are applied on the way back.
            if (lvCr < baseProduct.levelDecreaseCoolDown[i]) {
                if (baseProduct.levelDecreaseCoolDown[i] - lvCr <= lv) {
                    // Stopping exactly on the milestone means its bonus is applied once.
                    currentLevel = baseProduct.levelDecreaseCoolDown[i];
                    lv -= baseProduct.levelDecreaseCoolDown[i] - lvCr;
                    if (lv > 0) {
                        UpgradeLevel(lv);
                    }
                    BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[i];
                    if (milestone.type == 1) {
                        float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                        tmp *= milestone.value / 100;

                        GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                    }
                    else {
                        GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                    }
                    GameManager.Instance.ShowProfitsPerSeconds();
                    return;
                }
                else {
                    currentLevel += lv;
                    GameManager.Instance.ShowProfitsPerSeconds();
                    return;
                }
            }
        }

        // Past the last milestone, from a multiple of 100, a grant of at least 100 takes a full
        // step of 100 and a smaller grant is simply added.
        if(lvCr % 100 == 0) {
            if(100 <= lv) {
                currentLevel += 100;
                lv -= 100;
                if (lv > 0) {
                    UpgradeLevel(lv);
                }

                int k = currentLevel / 100;
                if (k + 1 < 34) {
                    BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[k + 1];
                    if (milestone.type == 1) {
                        float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                        tmp *= milestone.value / 100;

                        GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                    }
                    else {
                        GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                    }
                }
                else {
                    GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= 2;
                }
                GameManager.Instance.ShowProfitsPerSeconds();
                return;
            }
            else {
                currentLevel += lv;
                GameManager.Instance.ShowProfitsPerSeconds();
                return;
            }
        }
        else {
            // Otherwise the first step goes to the next multiple of 100. Level 130 with lv 100
            // moves to 200 and recurses with 30, ending at 230.
            if(100 - lvCr % 100 <= lv) {
                currentLevel += 100 - lvCr % 100;
                lv -= 100 - lvCr % 100;
                if (lv > 0) {
                    UpgradeLevel(lv);
                }

                int k = currentLevel / 100;
                if (k + 1 < 34) {
                    BaseLevel milestone = GameManager.Instance.listDataUpgradeGround[indexGround].baseLevels[k + 1];
                    if (milestone.type == 1) {
                        float tmp = 100 - (float)GameManager.Instance.listGroundData.data[indexGround].cutTime;
                        tmp *= milestone.value / 100;

                        GameManager.Instance.listGroundData.data[indexGround].cutTime += tmp;
                    }
                    else {
                        GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= milestone.value;
                    }
                }
                else {
                    GameManager.Instance.listGroundData.data[indexGround].ScaleProfit *= 2;
                }
                GameManager.Instance.ShowProfitsPerSeconds();
                return;
            }
            else {
                currentLevel += lv;
                GameManager.Instance.ShowProfitsPerSeconds();
                return;
            }
        }
    }
}
