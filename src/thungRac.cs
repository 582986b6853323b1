/*
 * A trash bin of the farm. OnClick, after the bin was held for four seconds, pays the bin's reward:
 * rewardSeconds of what the planted crops earn, then the bin is empty for cooldownHours. While it is empty,
 * OnClick only says how long is left.
 */
using System;
using UnityEngine;

public class thungRac : MonoBehaviour
{
    public Animator anim;
    public float rewardSeconds;
    public int cooldownHours;

    public void OnClick()
    {
        GameManager gm = GameManager.Instance;
        if (gm.timeCountThungRac.TotalSeconds > 0)
        {
            gm.uIControl.ShowNoti(gm.uIControl.likeSpr, "Come back after " + gm.uIControl.timeThungRactxt.text, 0);
            return;
        }
        double coin = 0;
        for (int i = 0; i < gm.productControl.Length; i++)
        {
            if (gm.productControl[i].baseProduct != null)
            {
                coin += gm.productControl[i].GetProfit() / gm.productControl[i].GetCoolDown() * rewardSeconds;
            }
        }
        gm.Profit += coin;
        gm.ProfitTotal += coin;
        gm.dataConfig.profitEarn += coin;
        gm.InitCoin(transform);
        gm.uIControl.ShowNoti(gm.uIControl.likeSpr, "+" + gm.GetTextUnit(coin), 0);

        anim.Play("Idle ko rac");
        anim.SetInteger("type", 1);
        gm.timeCountThungRac = new TimeSpan(cooldownHours, 0, 0);
        gm.dataConfig.timeThungRac = gm.WriteTimestamp(UnbiasedTime.Instance.Now().Add(gm.timeCountThungRac));
        gm.uIControl.timeThungRactxt.gameObject.SetActive(true);
        gm.StopCoroutine("CountDownThungRac");
        gm.StartCoroutine("CountDownThungRac");
    }
}
