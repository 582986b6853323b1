/*
 * The farm of the current season, kept as JSON in PlayerPrefs "data": one GroundData a plot, the
 * gold and seed research offers, the gold and its multipliers, and the time the game was left.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListGroundData
{
    public const int countGround = 9;

    public List<GroundData> data = new List<GroundData>();
    public List<StructItemList> structItemList = new List<StructItemList>();
    public List<StructItemList> itemSeedList = new List<StructItemList>();

    public double profit;
    public double profitTotal;
    public double powerSeedBonus;
    public double timeOffline;
    public float scaleAllProfit = 1;
    public float cutAllTime;
    public int maxIndexScaleAllProfit;
    public int maxIndexScaleAllProfitSeed;
    public int countAds;
    public int timeOpen;
    public int timeOnline;
    public string lastTime = "";

    public ListGroundData()
    {
        for (int i = 0; i < countGround; i++)
        {
            data.Add(new GroundData());
        }
    }
}

/// <summary>
/// One plot: its crop ("" while empty), level, research bought for it and the profit it holds.
/// </summary>
[Serializable]
public class GroundData
{
    public string idProduct = "";
    public int levelProduct;
    public bool isAuto;
    public double saleUpgrade;
    public double cutTime;
    public double ScaleProfit = 1;
    public double currentProfit;
    public float currentCoolDown;
}
