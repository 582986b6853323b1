using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    #region Mission
    /// <summary>
    /// The mission button: the mission panel, each row showing its own slot.
    /// </summary>
    public void OpenMissionPanel()
    {
        uIControl.missionObj.SetActive(true);
        for (int i = 0; i < uIControl.missionUI.Length; i++)
        {
            uIControl.missionUI[i].Init(i);
        }
    }

    /// <summary>
    /// Gives the slot a new mission, one that no other slot holds where there is one, unless the
    /// slot is locked (101, 102), and refreshes its row.
    /// </summary>
    public void CreateMission(int slot)
    {
        ListMission mission = dataConfig.listMission[slot];
        if (mission.baseMission <= 100)
        {
            mission.baseMission = NewMission(slot);
            mission.currentValue = 0;
            mission.timeReset = string.Empty;
        }
        uIControl.missionUI[slot].Init(slot);
        CheckRedDaily();
    }

    int NewMission(int slot)
    {
        int current = dataConfig.listMission[slot].baseMission;
        List<int> free = new List<int>();
        for (int i = 0; i < baseMission.Length; i++)
        {
            bool held = i == current;
            for (int j = 0; j < dataConfig.listMission.Count; j++)
            {
                if (j != slot && dataConfig.listMission[j].baseMission == i)
                {
                    held = true;
                }
            }
            if (!held)
            {
                free.Add(i);
            }
        }
        if (free.Count == 0)
        {
            return UnityEngine.Random.Range(0, baseMission.Length);
        }
        return free[UnityEngine.Random.Range(0, free.Count)];
    }

    /// <summary>
    /// Adds amount to the progress of every slot that holds the mission whose id is id.
    /// </summary>
    public void CheckMission(int id, int amount)
    {
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            ListMission mission = dataConfig.listMission[i];
            if (mission.baseMission < 100 && baseMission[mission.baseMission].id == id)
            {
                mission.currentValue += amount;
                if (uIControl.missionUI[i].gameObject.activeInHierarchy)
                {
                    uIControl.missionUI[i].Init(i);
                }
            }
        }
        CheckRedDaily();
    }

    /// <summary>
    /// Pays a finished mission's gems and EXP, at x1 for slots 0 and 1, x2 for 2 and 3, x3 for 4
    /// and 5, as its row shows them, then lets the slot cool down for an hour.
    /// </summary>
    public void ClaimMission(int slot)
    {
        ListMission mission = dataConfig.listMission[slot];
        int scale = slot / 2 + 1;
        BaseMission done = baseMission[mission.baseMission];
        Gem += done.gem * scale;
        CashEarn += done.gem * scale;
        InitGem(uIControl.missionUI[slot].txtGem.transform);
        CollectExp(uIControl.missionUI[slot].txtRxp.transform, done.exp * scale);
        audioControl.GoldReach(2);
        dataConfig.countMission++;
        CheckRainbow();

        mission.baseMission = 100;
        mission.currentValue = 0;
        mission.timeReset = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(1));
        uIControl.missionUI[slot].Init(slot);
        CheckRedDaily();
    }

    /// <summary>
    /// After a rewarded ad, gives the slot another mission in place of the one it holds.
    /// </summary>
    public void ResetMission(int slot)
    {
        AdsControl.Instance.showAdsRewarded(() =>
        {
            dataConfig.listMission[slot].baseMission = NewMission(slot);
            dataConfig.listMission[slot].currentValue = 0;
            uIControl.missionUI[slot].Init(slot);
            CheckRedDaily();
        }, 5);
    }

    /// <summary>
    /// At start: the slots whose cool-down has ended get their next mission.
    /// </summary>
    public void CheckDailyMission()
    {
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            ListMission mission = dataConfig.listMission[i];
            if (mission.baseMission == 100 && (mission.timeReset == string.Empty || DateTime.Compare(ReadTimestamp(mission.timeReset), UnbiasedTime.Instance.Now()) <= 0))
            {
                CreateMission(i);
            }
        }
        CheckRedDaily();
    }

    /// <summary>
    /// The red mark of the mission button: on while a mission can be claimed.
    /// </summary>
    public void CheckRedDaily()
    {
        bool claim = false;
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            ListMission mission = dataConfig.listMission[i];
            if (mission.baseMission < 100 && mission.currentValue >= baseMission[mission.baseMission].Count)
            {
                claim = true;
            }
        }
        uIControl.redDailyMission.SetActive(claim);
    }

    /// <summary>
    /// The rainbow's marks, one lit for each mission claimed since the rainbow was last used; with
    /// all of them lit, the rainbow's button can be used (ShowRainBow puts them out again).
    /// </summary>
    public void CheckRainbow()
    {
        for (int i = 0; i < uIControl.imgRainbow.Length; i++)
        {
            uIControl.imgRainbow[i].sprite = uIControl.checkRainbowSpr[i < dataConfig.countMission ? 0 : 1];
        }
        bool full = dataConfig.countMission >= uIControl.imgRainbow.Length;
        uIControl.rainBowBt.interactable = full;
        uIControl.rainbowImg.sprite = uIControl.rainbowSpr[full ? 1 : 0];
    }
    #endregion

    /// <summary>
    /// The red mark of the upgrade button: on while the cheapest gold or seed offer can be paid
    /// and the shop has not been opened since it could.
    /// </summary>
    public void CheckUpgrade()
    {
        bool gold = listGroundData.structItemList.Count > 0 && Profit >= listGroundData.structItemList[0].price && checkUpgradeGold != listGroundData.structItemList[0];
        bool seed = listGroundData.itemSeedList.Count > 0 && Seed >= listGroundData.itemSeedList[0].price && checkUpgradeSeed != listGroundData.itemSeedList[0];
        uIControl.redCheckUpgrade.SetActive((gold || seed) && !shop.activeSelf);
    }

    #region Box
    /// <summary>
    /// The box button: the box panel, with the count of free boxes or the price of the next box.
    /// </summary>
    public void OpenBoxPanel()
    {
        uIControl.openBoxObj.SetActive(true);
        uIControl.itemOpenBox.Init();
    }

    /// <summary>
    /// The panel's open button: a free box is used, a gold box first; where none is free, a box
    /// is bought for the price that the button shows, where Profit pays it; else nothing opens.
    /// </summary>
    public void OpenBox()
    {
        if (CountFreeBox > 0)
        {
            CountFreeBox--;
            if (CountGoldBox > 0)
            {
                CountGoldBox--;
                OpenBoxNormal(1);
            }
            else
            {
                OpenBoxNormal(0);
            }
        }
        else
        {
            double price = Math.Pow(10, 19) * Math.Pow(3, dataConfig.countOpenBox);
            if (price <= Profit)
            {
                Profit -= price;
                dataConfig.countOpenBox++;
                OpenBoxNormal(0);
            }
        }
        uIControl.itemOpenBox.Init();
    }
    #endregion

    /// <summary>
    /// The boxes of a gold box pack: boxes to open, counted as gold boxes too.
    /// </summary>
    public void BuyGoldBoxIAP(int boxes)
    {
        CountFreeBox += boxes;
        CountGoldBox += boxes;
        uIControl.thankIap.SetActive(true);
    }
}
