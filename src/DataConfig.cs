/*
 * The player's saved settings and progress, kept as JSON in PlayerPrefs "dataconfig": currencies,
 * boosts and their end times, the crop collection, decorations, missions, sales and the leaderboard.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A new instance starts with lists and arrays empty rather than null, and every string empty.
/// </summary>
[Serializable]
public class DataConfig
{
    public List<DataZiggProduct> dataZiggProducts = new List<DataZiggProduct>();
    public List<ListDecoration> listDecoration = new List<ListDecoration>();
    public List<ListMission> listMission = new List<ListMission>();
    public ListTopUser[] listTopUser = new ListTopUser[0];
    public ListTopIAP[] listTopIAP = new ListTopIAP[0];

    /// <summary>
    /// These fields hold times as strings.
    /// </summary>
    public string timeClound = "";
    public string timeLoa = "";
    public string timeAir = "";
    public string timeRainBow = "";
    public string timeThungRac = "";
    public string timeHarvest = "";
    public string timeShowSale = "";
    public string firstTime = "";
    public string idProfitsSale = "";

    /// <summary>
    /// Amounts are doubles, so they can grow far past the int range, though whole numbers beyond
    /// 2^53 are no longer exact.
    /// </summary>
    public double seed;
    public double gem;
    public double gemPurchase;
    public double gemEran;
    public double gemSpend;
    public double profitEarn;
    public double timeOffline;
    public double scaleProfitGem;
    public double exp;

    public int countFreeBox;
    public int countGoldBox;
    public int countOpenBox;
    public int indexOpenLastGround;
    public int indexTur;
    /// <summary>
    /// Non-zero starting values: scaleCloud, scaleLoa and scaleSun begin at 2, and scaleExp and
    /// xOfflineProfit at 1.
    /// </summary>
    public int scaleCloud = 2;
    public int scaleLoa = 2;
    public int scaleSun = 2;
    public int scaleExp = 1;
    public int xOfflineProfit = 1;
    public int countReset;
    public int countStartTime;
    public int countClickSale;
    public int countIap;
    public int countMission;
    /// <summary>
    /// A new player starts at level 1; every other count here starts at 0.
    /// </summary>
    public int level = 1;
    public int plant_unlock;
    public int indexSale;
    public int timeOnline;

    /// <summary>
    /// Every flag starts false.
    /// </summary>
    public bool x5Offline;
    public bool x2Seed;
    public bool SunRain100;
    public bool loa100;
    public bool buyAllCommon;
    public bool buyAllUncommon;
    public bool buyAllvip;
    public bool buyGolden;
    public bool buyMonthPack;
    public bool buyFullAds;
    public bool buyGoldMember;
}
