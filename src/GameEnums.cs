/*
 * The game's enums and constants: the sale offers, whose values select sale0 ... sale10 (AirDrone,
 * offered once the ninth plot drops boxes, is the gold box pack of Sale9); the mission ids beside
 * the literal ids 0-7, 9 and 10 that the code passes to CheckMission; the unlock steps of a crop; the
 * crop qualities.
 */
public enum SaleType
{
    Cloud = 0,
    Sun = 1,
    NewPlant = 2,
    Fireplace = 3,
    Underlight = 4,
    Fupa = 5,
    MonthPack = 6,
    Wall = 7,
    RemoveAds = 8,
    AirDrone = 9,
    Haul = 10
}

public enum MissionType
{
    purchase_Fence = 8,
    purchasestories = 11,
    Purchase_cat_dog = 12,
    Upgrade_car = 13
}

public enum IndexProduct
{
    unlock = 1,
    buy = 2
}

public static class Quality
{
    public const int common = 0;
    public const int uncommon = 1;
    public const int rare = 2;
    public const int legendary = 3;
    public const int vip = 4;
}
