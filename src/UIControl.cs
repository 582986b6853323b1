/*
 * Holds the inspector references to the game's texts, images, sprites, panels, animators and item
 * lists, so other scripts can reach the interface through one component. For example, SeedFly and
 * UIRewardOpenBox read seedAnim, coinAnim and boxSpr through GameManager.Instance.uIControl. Its
 * own logic is small. It shows a pop-up notice with a frame sprite chosen by index, and it reports
 * whether any panel under this object, other than the permanent layers, is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
    public Text ProfitinShopTxt;

    public Text seedinShopTxt;
    public Text geminShopTxt;

    //utils_names_text

    public Text ProfitTxt;
    public Text seedTxt;

    public Text powerSeedBonusTxt;
    public Text powerSeedTxt;
    public Text totalSeedReset;
    public Text txtProfitsPerSeconds;
    public Text gemTxt;
    public Text rainTimeTxt;
    public Text rainTimeOnAskTxt;
    public Text loaTimeTxt;
    public Text loaTimeOnAskTxt;
    public Text airTimeTxt;
    public Text airTimeOnAskTxt;

    public Text txtConfirmToMarket;
    public Text txtCountHarvest;
    public Text txtScaleHarvest;

    public Text bronzeCropsTxt;
    public Text silverCropsTxt;
    public Text goldCropsTxt;
    public Text platinumCropsTxt;
    public Text VipCropsTxt;

    public Text txtCountProductUnlock;

    public Text txtEndHigh;
    public Text txtNoti;
    public Text txtTimeHigh;
    public Text txtTimeRainBow;
    public Text txtCountNotiBox;

    public Text timeHarvestTxt;
    public Text scale28;
    public Text txtMonth;
    public Text statsLevelTxt;
    public Text statsHarvestTxt;
    public Text statsGoldTxt;
    public Text statsCropTxt;

    public Text txtAskRain;
    public Text txtAskLoa;
    public Text txtAskAir;
    public Text timeThungRactxt;
    public Text txtGreenTrash;
    public Text txtSupperTrash;
    public Text txtHigh;
    public Text txtTut;
    public Text txtTut2;
    public Text txtBtnPump;
    public Text txtBtnLight;
    public Text txtBtnTivi;
    public Text txtBtnAir;

    //for_upgrade_control

    public Image imgUpgradeBt;
    public Image upgradeTypeTxt;
    public Image imgAvaNoti;
    public Image imgFrameNoti;
    public Image rainbowImg;
    public Image ava28;
    public Image bg28;
    public Image frame28;
    public Image loadingThungRac;
    public Image NVTut;
    public Image NVTut2;
    public Image[] imgRainbow;

    public Button rainBowBt;

    /// <summary>
    /// Icon that the index-only ShowNoti overload puts in the notice, in place of a caller-supplied
    /// avatar.
    /// </summary>
    public Sprite likeSpr;
    public Sprite[] sprUpgradeBt;
    public Sprite[] sprFrameItemShop;
    public Sprite[] sprIconItmeShop;
    public Sprite[] claimSpr;
    public Sprite[] frameMissionSpr;
    public Sprite[] btShopSpr;
    public Sprite[] upgradeTypeSpr;
    public Sprite[] checkRainbowSpr;
    /// <summary>
    /// Frames for the notice pop-up, picked by the index passed to ShowNoti, so every index used
    /// must exist in this array.
    /// </summary>
    public Sprite[] sprFrameNoti;
    /// <summary>
    /// Box images indexed by the box index that UIRewardOpenBox.Change receives.
    /// </summary>
    public Sprite[] boxSpr;
    public Sprite[] rainbowSpr;
    
    //Gameobj
    public GameObject seedInfo;

    public GameObject resetObj;
    public GameObject rainCountObj;
    public GameObject rainAskObj;
    public GameObject rainCountObjOnAsk;
    public GameObject loaCountObj;
    public GameObject loaAskObj;
    public GameObject loaCountObjAsk;
    public GameObject AirCountObj;
    public GameObject AirAskObj;
    public GameObject AirCountObjOnAsk;
    public GameObject obj;
    public GameObject redCheckUpgrade;
    public GameObject gameplayObj;
    public GameObject confirmMarketObj;
    public GameObject listProductZiggObj;
    public GameObject listZiggObj;
    public GameObject openBoxObj;
    public GameObject Unlokclv9Obj;

    //for_tutorial

    public GameObject btnResetObj;

    public GameObject btnMissionObj;
    public GameObject missionObj;

    //for_high_control

    public GameObject highObj;
    public GameObject btnLoaObj;
    public GameObject btnRainObj;
    public GameObject btnHighObj;
    public GameObject confirmSeedObj;
    public GameObject confirmGemObj;
    public GameObject thankIap;
    public GameObject redDailyMission;
    public GameObject greenDailyMission;

    public GameObject btnBox;
    public GameObject uiSeed;
    public GameObject uiProfitPerSecond;
    public GameObject uiZigg;
    public GameObject uiGem;
    public GameObject btnUpgrade;
    public GameObject btndailyBonus;
    public GameObject btnShopItem;
    public GameObject btnSetting;
    public GameObject handMoveObj;
    public GameObject thieuGemObj;
    public GameObject dailyBonusObj;
    public GameObject notiRedDailyBonus;
    public GameObject statsObj;
    public GameObject settingObj;
    public GameObject onRewardObj;
    public GameObject offRewardObj;

    public GameObject saleBt;
    public GameObject vipOfferbtn;
    public GameObject panelFeedBack;
    public GameObject panelExitGame;
    public GameObject btnSS;
    public GameObject btnRank;

    public ExpControl expControl;

    //ANIM

    public Animation coinAnim;
    public Animation expAnim;
    public Animation endHarvest;
    public Animation endHighObj;
    public Animation gemAnim;
    /// <summary>
    /// Its transform position is the point that SeedFly tweens each seed towards.
    /// </summary>
    public Animation seedAnim;
    public UIRewardOpenBox uiRewardedOpenBox;
    public Animator animObj;
    public Animator animNoti;
    public Animator levelUpObj;
    public Animator btnClaimDailyBonus;

    public Toggle togleHome;
    public Toggle toggleGem;
    public Toggle toggleZigg;
    public Toggle toggleBox;
    public RectTransform rectCotent;
    public List<ItemChoseProduct> itemCommon;
    public List<ItemChoseProduct> itemUncommon;
    public List<ItemChoseProduct> itemRare;
    public List<ItemChoseProduct> itemLegendary;
    public List<ItemChoseProduct> itemVip;
    public MissionUIControl[] missionUI;
    public ItemOpenBox itemOpenBox;
    public ItemOpenBoxGoldIap itemOpenBoxGold;
    public ButtonTur buttonTur;

    public Animator animNV1;
    public Animator animNV2;

    public GameObject[] collectedDaily;
    public Transform tomorrow;

    public Slider soundSlider;
    public Slider musicSlider;

    #region Noti

    /// <summary>
    /// Shows the notice with a caller-supplied avatar and text. Repeated calls restart the same
    /// pop-up instead of stacking new ones.
    /// </summary>
    public void ShowNoti(Sprite ava, string txt, int index)
    {
        // The animator's object must be active before Play, or the clip will not run.
        if (!animNoti.gameObject.activeInHierarchy)
        {
            animNoti.gameObject.SetActive(true);
        }

        imgFrameNoti.sprite = sprFrameNoti[index];
        // Layer 0 at normalized time 0 rewinds the clip, so a notice already on screen animates
        // again from the start.
        animNoti.Play("notion1", 0, 0);
        imgAvaNoti.sprite = ava;
        // Resizes the image to the new sprite's own pixel size, so avatars of different sizes are
        // not stretched into the previous one's box.
        imgAvaNoti.SetNativeSize();
        txtNoti.text = txt;
    }

    /// <summary>
    /// Same pop-up as the other overload, but always with likeSpr and one of two fixed messages.
    /// </summary>
    public void ShowNoti(int index)
    {
        if (!animNoti.gameObject.activeInHierarchy)
        {
            animNoti.gameObject.SetActive(true);
        }

        imgFrameNoti.sprite = sprFrameNoti[index];
        animNoti.Play("notion1", 0, 0);
        imgAvaNoti.sprite = likeSpr;
        imgAvaNoti.SetNativeSize();
        // Only index 1 gets the gold text. Any other index, such as 0 or 2, gets the seed text
        // while still using sprFrameNoti[index] as the frame.
        if (index == 1)
        {
            txtNoti.text = "Gold Upgrade Bought";
        }
        else
        {
            txtNoti.text = "Seed Upgrade Bought";
        }
    }
    #endregion


    /// <summary>
    /// Returns true as soon as one direct child is active in the hierarchy and is not one of the
    /// permanent layers named below. It returns false when there are no children or only those
    /// layers are showing.
    /// </summary>
    public bool checkGameObjectActive()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Matching is by exact GameObject name, so renaming one of these children in the scene
            // makes it count as an open panel.
            if (transform.GetChild(i).gameObject.activeInHierarchy && transform.GetChild(i).gameObject.name != "gameplay" && transform.GetChild(i).gameObject.name != "PanelTutorial" && transform.GetChild(i).gameObject.name != "obj" && transform.GetChild(i).gameObject.name != "noti" && transform.GetChild(i).gameObject.name != "gemlevelup")
            {
                return true;
            }
        }
        return false;
    }
}
