/*
 * Runs a shop panel for three trash-bin items, each with an unlockDecoration state: 0 unowned with
 * a price, 1 owned, 2 selected. Selecting an owned item moves it to 2 and shows its object,
 * demotes any other selected item to 1 and hides it, and stores the choice as 0, 1 or 2 under the
 * PlayerPrefs key "trash". Buying trash2 or trash3 starts an IapControl purchase with no callback
 * and hides the panel. The public CallBuySupperTrash and CallBuyGreenTrash apply the bought state,
 * and they rely on the records Start caches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class ShopThungRac : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it is null until then.
    /// </summary>
    public static ShopThungRac Instance;
    public Text[] txtBtBuy;
    public Image[] imgColorBtnBuy;
    public Sprite[] sprBtnBuy;
    /// <summary>
    /// Parallel to price by loop position; OnEnable reads one of each per element of txtBtBuy.
    /// </summary>
    public string[] name;
    public string[] price;
    /// <summary>
    /// Select1 is trash1, Select2 is trash2 and Select3 is trash3.
    /// </summary>
    private ListDecoration decorationSelect3;
    private ListDecoration decorationSelect1;
    private ListDecoration decorationSelect2;
    // Start is called before the first frame update
    void Start () {
        Instance = this;
        // buy and both CallBuy methods read these records, so Start must have run before any of
        // them is called.
        decorationSelect1 = GameManager.Instance.GetBaseDecoration ("trash1");
        decorationSelect2 = GameManager.Instance.GetBaseDecoration ("trash2");
        decorationSelect3 = GameManager.Instance.GetBaseDecoration ("trash3");
    }
    public void buy (string id) {
        switch (id) {
            // trash1 has no state 0 branch, so clicking it while unowned does nothing.
            case "trash1":
                if (decorationSelect1.unlockDecoration == 1) {
                    decorationSelect1.unlockDecoration = 2;
                    txtBtBuy[decorationSelect1.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[0];
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect2.unlockDecoration == 2) {
                        decorationSelect2.unlockDecoration = 1;
                        txtBtBuy[decorationSelect2.index].text = "Select";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash2");
                    }
                    if (decorationSelect3.unlockDecoration == 2) {
                        decorationSelect3.unlockDecoration = 1;
                        txtBtBuy[decorationSelect3.index].text = "Select";
                        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash3");
                    }
                    // The stored value is 0 for trash1, 1 for trash2 and 2 for trash3, matching
                    // the choice made here.
                    PlayerPrefs.SetInt ("trash", 0);
                }

                break;
            case "trash2":
                // For an unowned item, this clears buyTrashInShop, starts the purchase under
                // product id "supertrash" with a null callback and hides this panel; no state or
                // UI changes here.
                if (decorationSelect2.unlockDecoration == 0) {
                    GameManager.Instance.buyTrashInShop = false;
                    IapControl.Instance.BuyProductID ("supertrash", null);
                    // Deactivating the panel means OnEnable repaints the buttons the next time it
                    // is shown.
                    gameObject.SetActive (false);
                } else if (decorationSelect2.unlockDecoration == 1) {
                    // Reselecting an owned trash2 needs no purchase and logs nothing.
                    decorationSelect2.unlockDecoration = 2;
                    txtBtBuy[decorationSelect2.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[0];
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect1.unlockDecoration == 2) {
                        decorationSelect1.unlockDecoration = 1;
                        txtBtBuy[decorationSelect1.index].text = "Select";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash1");
                    }
                    if (decorationSelect3.unlockDecoration == 2) {
                        decorationSelect3.unlockDecoration = 1;
                        txtBtBuy[decorationSelect3.index].text = "Select";
                        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash3");
                    }
                    PlayerPrefs.SetInt ("trash", 1);
                }
                break;
            case "trash3":
                // Same purchase path for trash3, under product id "greentrash".
                if (decorationSelect3.unlockDecoration == 0) {
                    GameManager.Instance.buyTrashInShop = false;
                    IapControl.Instance.BuyProductID ("greentrash", null);
                    gameObject.SetActive (false);
                } else if (decorationSelect3.unlockDecoration == 1) {
                    // Example: trash2 selected and trash3 at 1; clicking trash3 sets it to 2,
                    // demotes and hides trash2, and stores 2 under "trash".
                    decorationSelect3.unlockDecoration = 2;
                    txtBtBuy[decorationSelect3.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[0];
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect1.unlockDecoration == 2) {
                        decorationSelect1.unlockDecoration = 1;
                        txtBtBuy[decorationSelect1.index].text = "Select";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash1");
                    }
                    if (decorationSelect2.unlockDecoration == 2) {
                        decorationSelect2.unlockDecoration = 1;
                        txtBtBuy[decorationSelect2.index].text = "Select";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("trash2");
                    }
                    PlayerPrefs.SetInt ("trash", 2);

                }

                break;
        }

    }
    /// <summary>
    /// Applies a completed trash3 purchase without checking its current state: it selects and shows
    /// trash3, stores 2, logs the purchase, then demotes any other selected trash item.
    /// </summary>
    public void CallBuyGreenTrash () {
        decorationSelect3.unlockDecoration = 2;
        txtBtBuy[decorationSelect3.index].text = "Selected";
        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[0];
        GameManager.Instance.ShowGameObjectDecoration ("trash3");
        // The PlayerPrefs write and the log happen before the demotions, while buy's selection
        // path writes last; the final state is the same.
        PlayerPrefs.SetInt ("trash", 2);
        GameManager.Instance.LogEventBuyDecoration ("Buy_" + decorationSelect3.nameDecoration);
        if (decorationSelect1.unlockDecoration == 2) {
            decorationSelect1.unlockDecoration = 1;
            txtBtBuy[decorationSelect1.index].text = "Select";
            imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
            GameManager.Instance.HideGameObjectDecoration ("trash1");
        }
        if (decorationSelect2.unlockDecoration == 2) {
            decorationSelect2.unlockDecoration = 1;
            txtBtBuy[decorationSelect2.index].text = "Select";
            imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
            GameManager.Instance.HideGameObjectDecoration ("trash2");
        }
    }
    /// <summary>
    /// Applies a completed trash2 purchase the same way, storing 1 under "trash".
    /// </summary>
    public void CallBuySupperTrash () {
        decorationSelect2.unlockDecoration = 2;
        txtBtBuy[decorationSelect2.index].text = "Selected";
        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[0];
        GameManager.Instance.ShowGameObjectDecoration ("trash2");
        PlayerPrefs.SetInt ("trash", 1);
        GameManager.Instance.LogEventBuyDecoration ("Buy_" + decorationSelect2.nameDecoration);
        if (decorationSelect1.unlockDecoration == 2) {
            decorationSelect1.unlockDecoration = 1;
            txtBtBuy[decorationSelect1.index].text = "Select";
            imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
            GameManager.Instance.HideGameObjectDecoration ("trash1");
        }
        if (decorationSelect3.unlockDecoration == 2) {
            decorationSelect3.unlockDecoration = 1;
            txtBtBuy[decorationSelect3.index].text = "Select";
            imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
            GameManager.Instance.HideGameObjectDecoration ("trash3");
        }
    }
    /// <summary>
    /// Repaints each listed item from GameManager's records on every activation: 0 shows the price
    /// with sprite 1, 2 shows "Selected" with sprite 0, and other values show "Select" with sprite
    /// 1.
    /// </summary>
    private void OnEnable () {
        for (int i = 0; i < txtBtBuy.Length; i++) {
            ListDecoration decoration = GameManager.Instance.GetBaseDecoration (name[i]);
            if (decoration.unlockDecoration == 0) {
                txtBtBuy[decoration.index].text = price[i];
                imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[1];

            } else if (decoration.unlockDecoration == 2) {
                txtBtBuy[decoration.index].text = "Selected";
                imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[0];
            } else {
                txtBtBuy[decoration.index].text = "Select";
                imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[1];
            }
        }

    }

}
