/*
 * Shows one mission slot's card and chooses its state from the slot's mission record in
 * GameManager's dataConfig. A baseMission value below 100 is a live mission with progress, rewards
 * and a claim button. Exactly 100 means the slot is waiting for its timeReset timestamp, and the
 * CoolDown coroutine counts that wait down once per second, then asks GameManager to create a new
 * mission. Values above 100 show the buy panel. The ad and purchase callbacks set baseMission to
 * 100 before calling CreateMission, and OnDisable stops the countdown through Close.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MissionUIControl : MonoBehaviour
{
    public GameObject lockObj;
    public GameObject unlockObj;
    public GameObject buyObj;
    public GameObject reset;
    public Image imgAvatar;
    public Image imgBar;
    public Image imgBt;
    public Text txtCount;
    public Text txtGem;
    public Text txtRxp;
    public Text txtTime;
    public Text txtDes;
    /// <summary>
    /// Remaining cooldown time. Init sets it, CoolDown lowers it, and it keeps its value between
    /// Init calls and after the coroutine stops.
    /// </summary>
    private TimeSpan count;
    public Animation anim;
    /// <summary>
    /// Slot number saved by Init. Claim, viewAds, BuyVipMission and Ress all read it, so Init must
    /// run first; until then it is 0.
    /// </summary>
    private int index;

    public void Init(int slot)
    {
        index = slot;
        if (gameObject.activeInHierarchy) anim.Play();
        if (GameManager.Instance.dataConfig.listMission[index].baseMission >= 100)
        {
            if (GameManager.Instance.dataConfig.listMission[index].baseMission == 100)
            {
                // A result of zero or below means the reset time has passed on the unbiased clock,
                // so the slot no longer needs a countdown.
                if (DateTime.Compare(GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.listMission[index].timeReset), UnbiasedTime.Instance.Now()) <= 0)
                {
                    // A new mission is requested only if no countdown time is left over. This
                    // holds on the first call because count starts as TimeSpan.Zero.
                    if (count <= TimeSpan.Zero)
                    {
                        GameManager.Instance.CreateMission(index);
                    }
                }
                else
                {
                    if (lockObj.activeInHierarchy == false)
                        lockObj.SetActive(true);
                    if (unlockObj.activeInHierarchy)
                        unlockObj.SetActive(false);
                    if (buyObj.activeInHierarchy)
                        buyObj.SetActive(false);
                    // Time left until the reset. For example, a reset at 12:00:00 with the clock
                    // at 10:30:15 gives 1h 29m 45s.
                    count = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.listMission[index].timeReset).Subtract(UnbiasedTime.Instance.Now());
                    // Only the Hours, Minutes and Seconds parts are formatted, so whole days in
                    // count are not part of the text.
                    txtTime.text = count.Hours + "h " + count.Minutes + "m " + count.Seconds + "s";
                    txtGem.text = "?";
                    txtRxp.text = "?";
                    imgAvatar.gameObject.SetActive(false);
                    // Started by its string name so that StopCoroutine("CoolDown") in Close can
                    // stop it.
                    StartCoroutine("CoolDown");
                }
                // The reset button stays hidden whenever the slot is in the 100 state, whether or
                // not it is counting down.
                reset.SetActive(false);
            }
            else
            {
                if (lockObj.activeInHierarchy)
                    lockObj.SetActive(false);
                if (unlockObj.activeInHierarchy)
                    unlockObj.SetActive(false);
                if (buyObj.activeInHierarchy == false)
                    buyObj.SetActive(true);
                txtGem.text = "?";
                txtRxp.text = "?";
                imgAvatar.gameObject.SetActive(true);
                reset.SetActive(false);
            }
        }
        else
        {
            // The reset button is shown only for live missions, that is, when baseMission is below
            // 100.
            reset.SetActive(true);
            if (lockObj.activeInHierarchy)
                lockObj.SetActive(false);
            if (unlockObj.activeInHierarchy == false)
                unlockObj.SetActive(true);
            if (buyObj.activeInHierarchy)
                buyObj.SetActive(false);
            // The mission counts as complete once currentValue reaches the Count of the base
            // mission that baseMission indexes.
            if (GameManager.Instance.dataConfig.listMission[index].currentValue >= GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count)
            {
                // Both sides show Count, so extra progress is not displayed. For example, 130 done
                // of 100 shows as 100/100.
                txtCount.text = GameManager.Instance.GetTextUnit(GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count) + "/" + GameManager.Instance.GetTextUnit(GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                imgBar.fillAmount = 1;
                // claimSpr[0] marks a claimable mission and claimSpr[1] one that is still in
                // progress.
                imgBt.sprite = GameManager.Instance.uIControl.claimSpr[0];
            }
            else
            {
                txtCount.text = GameManager.Instance.GetTextUnit(GameManager.Instance.dataConfig.listMission[index].currentValue) + "/" + GameManager.Instance.GetTextUnit(GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                imgBar.fillAmount = (float)(GameManager.Instance.dataConfig.listMission[index].currentValue / GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                imgBt.sprite = GameManager.Instance.uIControl.claimSpr[1];
            }
            imgAvatar.gameObject.SetActive(true);
            imgAvatar.sprite = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].spr;
            imgAvatar.SetNativeSize();

            txtDes.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].TxtDes;
            // Rewards scale with the slot: slots 0–1 use the base values, 2–3 double them and 4–5
            // triple them. For example, a base of 5 gems in slot 3 shows 10. Any other slot leaves
            // both texts unchanged.
            if (index == 0 || index == 1)
            {
                txtGem.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].gem.ToString();
                txtRxp.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].exp.ToString();
            }
            else if (index == 2 || index == 3)
            {
                txtGem.text = (GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].gem * 2).ToString();
                txtRxp.text = (GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].exp * 2).ToString();
            }
            else if (index == 4 || index == 5)
            {
                txtGem.text = (GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].gem * 3).ToString();
                txtRxp.text = (GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].exp * 3).ToString();
            }
        }
    }

    IEnumerator CoolDown()
    {
        // Each tick waits one second of scaled game time and then subtracts GameManager's
        // oneSeconds from count.
        yield return new WaitForSeconds(1.0f);
        count = count.Subtract(GameManager.Instance.oneSeconds);
        if (count <= TimeSpan.Zero)
        {
            // When the countdown ends, the coroutine stops restarting itself and asks for a new
            // mission for this slot.
            GameManager.Instance.CreateMission(index);
        }
        else
        {
            // The coroutine restarts by name rather than looping, so Close can stop it between
            // ticks.
            StartCoroutine("CoolDown");
        }
        // Runs after the branch, so the final tick also writes the zero or negative time.
        txtTime.text = count.Hours + "h " + count.Minutes + "m " + count.Seconds + "s";

    }

    public void Claim()
    {
        // Progress below Count does nothing, so only completed missions reach ClaimMission.
        if (GameManager.Instance.dataConfig.listMission[index].currentValue >= GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count)
        {
            GameManager.Instance.ClaimMission(index);
        }
    }

    public void viewAds()
    {
        // The callback runs only when showAdsRewarded reports a rewarded view. The 6 is passed
        // through unchanged.
        AdsControl.Instance.showAdsRewarded(() =>
        {
            GameManager.Instance.audioControl.GoldReach(2);
            // Marks the slot with the 100 state before CreateMission runs for it.
            GameManager.Instance.dataConfig.listMission[index].baseMission = 100;
            GameManager.Instance.CreateMission(index);
        }, 6);
    }

    public void BuyVipMission()
    {
        IapControl.Instance.BuyProductID("buyvipmission", () =>
        {
            GameManager.Instance.audioControl.GoldReach(2);
            GameManager.Instance.dataConfig.listMission[index].baseMission = 100;
            GameManager.Instance.CreateMission(index);
            // Same flow as the ad reward, with an extra LogEventTop call after the mission is
            // created.
            GameManager.Instance.LogEventTop(0, 1);
        });
    }

    public void Ress()
    {
        GameManager.Instance.ResetMission(index);
    }

    public void Close()
    {
        // Stops only the coroutine started by name. count keeps whatever time was left.
        StopCoroutine("CoolDown");
    }

    private void OnDisable()
    {
        // Disabling the card ends the countdown, so a hidden card does not keep calling
        // CreateMission.
        Close();
    }
}
