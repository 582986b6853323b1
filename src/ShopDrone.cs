/*
 * Runs a shop panel for three drone items whose records come from GameManager.GetBaseDecoration,
 * each with an unlockDecoration state: 0 shows the price and buying goes through IapControl, 1
 * shows "Select", 2 shows "Selected". Start caches the three records for buy, and OnEnable
 * repaints the buttons from GameManager's records whenever the panel is shown. buy moves the
 * chosen item to state 2 and shows its object, demotes any other item at 2 to 1 and hides its
 * object, and sets dataConfig.xOfflineProfit to 2, 5 or 3 for dronex2, dronex5 or dronex3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class ShopDrone : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static ShopDrone Instance;
    /// <summary>
    /// Button labels and images, indexed by each record's index field rather than by position in
    /// name.
    /// </summary>
    public Text[] txtBtBuy;
    public Image[] imgColorBtnBuy;
    /// <summary>
    /// Element 0 is used for the selected look, element 1 for every other state.
    /// </summary>
    public Sprite[] sprBtnBuy;
    /// <summary>
    /// Parallel to price by loop position; OnEnable reads one entry of each per element of
    /// txtBtBuy, so both need at least that many entries.
    /// </summary>
    public string[] name;
    public string[] price;
    /// <summary>
    /// Select1 holds dronex2, Select2 holds dronex5 and Select3 holds dronex3; the numbers do not
    /// follow the ids.
    /// </summary>
    private ListDecoration decorationSelect3;
    private ListDecoration decorationSelect1;
    private ListDecoration decorationSelect2;
    // Start is called before the first frame update
    void Start () {
        Instance = this;
        // buy relies on these cached records, so it needs Start to have run first.
        decorationSelect1 = GameManager.Instance.GetBaseDecoration ("dronex2");
        decorationSelect2 = GameManager.Instance.GetBaseDecoration ("dronex5");
        decorationSelect3 = GameManager.Instance.GetBaseDecoration ("dronex3");

    }
    /// <summary>
    /// Unknown ids, and items already at state 2, fall through without any change.
    /// </summary>
    public void buy (string id) {
        switch (id) {
            case "dronex2":
                // For state 0, buy itself only starts the purchase; state, UI, visibility and
                // multiplier change only if and when IapControl invokes the callback.
                if (decorationSelect1.unlockDecoration == 0) {
                    IapControl.Instance.BuyProductID ("dronex2", () => {
                        decorationSelect1.unlockDecoration = 2;
                        txtBtBuy[decorationSelect1.index].text = "Selected";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[0];
                        GameManager.Instance.ShowGameObjectDecoration ("dronex2");
                        GameManager.Instance.LogEventBuyDecoration ("Buy_" + decorationSelect1.nameDecoration);
                        // Demotes whichever other drone is currently selected, so after this
                        // callback dronex2 is the only one of the three at state 2.
                        if (decorationSelect3.unlockDecoration == 2) {
                            decorationSelect3.unlockDecoration = 1;
                            txtBtBuy[decorationSelect3.index].text = "Select";
                            imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex3");
                        }
                        if (decorationSelect2.unlockDecoration == 2) {
                            decorationSelect2.unlockDecoration = 1;
                            txtBtBuy[decorationSelect2.index].text = "Select";
                            imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex5");
                        }
                        // The purchase callbacks log LogEventTop with (0, 3) for dronex2, (0, 5)
                        // for dronex5 and (0, 4) for dronex3; the state 1 paths log nothing.
                        GameManager.Instance.LogEventTop (0, 3);
                        // dronex2 sets xOfflineProfit to 2; the state 1 path below sets the same
                        // value, so buying and reselecting give the same result.
                        GameManager.Instance.dataConfig.xOfflineProfit = 2;
                    });

                } else if (decorationSelect1.unlockDecoration == 1) {
                    decorationSelect1.unlockDecoration = 2;
                    txtBtBuy[decorationSelect1.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[0];
                    // id is "dronex2" in this branch, so this shows the same object as the
                    // callback above.
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect2.unlockDecoration == 2) {
                        decorationSelect2.unlockDecoration = 1;
                        txtBtBuy[decorationSelect2.index].text = "Select";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex5");
                    }
                    if (decorationSelect3.unlockDecoration == 2) {
                        decorationSelect3.unlockDecoration = 1;
                        txtBtBuy[decorationSelect3.index].text = "Select";
                        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex3");
                    }
                    GameManager.Instance.dataConfig.xOfflineProfit = 2;
                }
                break;
            // Same flow as dronex2 with the roles swapped; the multiplier becomes 5.
            case "dronex5":
                if (decorationSelect2.unlockDecoration == 0) {
                    IapControl.Instance.BuyProductID ("dronex5", () => {
                        decorationSelect2.unlockDecoration = 2;
                        txtBtBuy[decorationSelect2.index].text = "Selected";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[0];
                        GameManager.Instance.ShowGameObjectDecoration ("dronex5");
                        GameManager.Instance.LogEventBuyDecoration ("Buy_" + decorationSelect2.nameDecoration);
                        if (decorationSelect3.unlockDecoration == 2) {
                            decorationSelect3.unlockDecoration = 1;
                            txtBtBuy[decorationSelect3.index].text = "Select";
                            imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex3");
                        }
                        if (decorationSelect1.unlockDecoration == 2) {
                            decorationSelect1.unlockDecoration = 1;
                            txtBtBuy[decorationSelect1.index].text = "Select";
                            imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex2");
                        }
                        GameManager.Instance.LogEventTop (0, 5);
                        // Example: dronex2 at 2 and dronex5 at 0; after this callback runs,
                        // dronex5 is at 2 and shown, dronex2 is at 1 with "Select" and hidden, and
                        // xOfflineProfit is 5.
                        GameManager.Instance.dataConfig.xOfflineProfit = 5;

                    });
                } else if (decorationSelect2.unlockDecoration == 1) {
                    // Reselecting an owned dronex5 repeats the callback's state and UI steps but
                    // skips logging.
                    decorationSelect2.unlockDecoration = 2;
                    txtBtBuy[decorationSelect2.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[0];
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect1.unlockDecoration == 2) {
                        decorationSelect1.unlockDecoration = 1;
                        txtBtBuy[decorationSelect1.index].text = "Select";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex2");
                    }
                    if (decorationSelect3.unlockDecoration == 2) {
                        decorationSelect3.unlockDecoration = 1;
                        txtBtBuy[decorationSelect3.index].text = "Select";
                        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex3");
                    }
                    GameManager.Instance.dataConfig.xOfflineProfit = 5;
                }
                break;
            // Same flow for dronex3, which sets xOfflineProfit to 3.
            case "dronex3":
                if (decorationSelect3.unlockDecoration == 0) {
                    IapControl.Instance.BuyProductID ("dronex3", () => {
                        decorationSelect3.unlockDecoration = 2;
                        txtBtBuy[decorationSelect3.index].text = "Selected";
                        imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[0];
                        GameManager.Instance.ShowGameObjectDecoration ("dronex3");
                        GameManager.Instance.LogEventBuyDecoration ("Buy_" + decorationSelect3.nameDecoration);

                        if (decorationSelect2.unlockDecoration == 2) {
                            decorationSelect2.unlockDecoration = 1;
                            txtBtBuy[decorationSelect2.index].text = "Select";
                            imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex5");
                        }
                        if (decorationSelect1.unlockDecoration == 2) {
                            decorationSelect1.unlockDecoration = 1;
                            txtBtBuy[decorationSelect1.index].text = "Select";
                            imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                            GameManager.Instance.HideGameObjectDecoration ("dronex2");
                        }
                        GameManager.Instance.LogEventTop (0, 4);
                        GameManager.Instance.dataConfig.xOfflineProfit = 3;

                    });
                } else if (decorationSelect3.unlockDecoration == 1) {
                    // Example: dronex5 selected and dronex3 at 1; clicking dronex3 sets it to 2,
                    // demotes dronex5 to 1 and hides it, and xOfflineProfit goes from 5 to 3.
                    decorationSelect3.unlockDecoration = 2;
                    txtBtBuy[decorationSelect3.index].text = "Selected";
                    imgColorBtnBuy[decorationSelect3.index].sprite = sprBtnBuy[0];
                    GameManager.Instance.ShowGameObjectDecoration (id);
                    if (decorationSelect1.unlockDecoration == 2) {
                        decorationSelect1.unlockDecoration = 1;
                        txtBtBuy[decorationSelect1.index].text = "Select";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex2");
                    }
                    if (decorationSelect2.unlockDecoration == 2) {
                        decorationSelect2.unlockDecoration = 1;
                        txtBtBuy[decorationSelect2.index].text = "Select";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration ("dronex5");
                    }
                    GameManager.Instance.dataConfig.xOfflineProfit = 3;
                }
                break;
        }

    }
    /// <summary>
    /// Runs on each activation, and before Start on the first one, so it reads records from
    /// GameManager directly rather than from the cached fields.
    /// </summary>
    private void OnEnable () {
        for (int i = 0; i < txtBtBuy.Length; i++) {
            ListDecoration decoration = GameManager.Instance.GetBaseDecoration (name[i]);
            // Maps state to label and sprite: 0 gives the price text with sprite 1, 2 gives
            // "Selected" with sprite 0, and any other value gives "Select" with sprite 1.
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
