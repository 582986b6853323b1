/*
 * Shows the offline-earnings panel with the profit and its doubled amount, keeping exactly one of
 * three objects active: the double-with-ad button, an ad-loading placeholder, or the collect
 * button. Update swaps the placeholder for the double button once an ad becomes ready, EndAds
 * shows the collect button, and Close resets the state and restores the gameplay UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetOffline : MonoBehaviour{
    public Text txtProfit, txtProfitx2;
    public GameObject adsLoad, doubleAds, collect;

    /// <summary>
    /// Survives repeated Init calls until Close clears it, so reopening the panel after doubling
    /// shows only collect.
    /// </summary>
    bool isDoubled;

    public void Init(double profit){
        GameManager.Instance.ChangeActiveAnimationProduct(false);

        gameObject.SetActive(true);
        txtProfit.text = GameManager.Instance.GetTextUnit(profit);
        txtProfitx2.text = GameManager.Instance.GetTextUnit(profit * 2);

        if (AdsControl.Instance.IsReady() && !isDoubled)
        {
            doubleAds.SetActive(true);
            adsLoad.SetActive(false);
            collect.SetActive(false);
        }
        else
        {
            doubleAds.SetActive(false);
            if (isDoubled)
            {
                adsLoad.SetActive(false);
                collect.SetActive(true);
            }
            else
            {
                adsLoad.SetActive(true);
                collect.SetActive(false);
            }
        }

        GameManager.Instance.audioControl.Discover(0);
    }

    void Update(){
        // Polled each frame, this only acts while the placeholder is visible and the reward has
        // not been doubled.
        if (adsLoad.activeInHierarchy && !isDoubled && AdsControl.Instance.IsReady())
        {
            doubleAds.SetActive(true);
            adsLoad.SetActive(false);
            collect.SetActive(false);
        }
    }

    public void EndAds(double profit){
        isDoubled = true;
        doubleAds.SetActive(false);
        adsLoad.SetActive(false);
        collect.SetActive(true);
        // Only txtProfit takes the caller's amount; txtProfitx2 keeps its earlier text.
        txtProfit.text = GameManager.Instance.GetTextUnit(profit);
    }

    public void Close(){
        gameObject.SetActive(false);
        isDoubled = false;

        if (GameManager.Instance.dataConfig.x5Offline)
            GameManager.Instance.Drone.gameObject.SetActive(true);

        GameManager.Instance.audioControl.OpenButtonBack();
        GameManager.Instance.ChangeActiveAnimationProduct(true);
        GameManager.Instance.uIControl.gameplayObj.SetActive(true);
        GameManager.Instance.uIControl.obj.SetActive(true);

        // CloseGetOffLine runs only when CallSale(true) returns false.
        if (!GameManager.Instance.CallSale(true))
            GameManager.Instance.CloseGetOffLine();
    }
}
