/*
 * Runs a decoration shop with a three-item sliding carousel. OnEnable loads each decoration named
 * in nameclass into decorationSelect through GetBaseDecoration and sets its button from
 * unlockDecoration: 0 shows the price, 1 shows Select, 2 shows Selected and 3 shows Gold Member.
 * buy either pays gems for a state 0 entry or selects a state 1 entry, and both paths move other
 * entries at state 2 back to 1. Button arrays are indexed through each record's own index field.
 * nextCar and previewCar slide a window over car, keeping three entries active from indexCar
 * onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCar : MonoBehaviour
{
    public Text[] txtBtBuy;
    public Image[] imgBtnBuy, imgColorBtnBuy;
    public Sprite[] sprBtnBuy;

    public GameObject[] car;
    public GameObject btnNext, btnPreview;
    /// <summary>
    /// First car of the visible window of three.
    /// </summary>
    int indexCar = 0;

    public string[] nameclass;

    /// <summary>
    /// Filled by OnEnable, so buy relies on the shop having been enabled first.
    /// </summary>
    public ListDecoration[] decorationSelect;
    public void buy(int index)
    {

        if (decorationSelect[index].unlockDecoration == 0)
        {

            // The price is taken from Gem, added to CashSpend and logged only when enough gems are
            // held.
            if (GameManager.Instance.Gem >= decorationSelect[index].priceDecoration)
            {
                GameManager.Instance.Gem -= decorationSelect[index].priceDecoration;
                GameManager.Instance.CashSpend += decorationSelect[index].priceDecoration;
                GameManager.Instance.LogEventTop(decorationSelect[index].priceDecoration, 0);

                // The state and the UI are updated at the entry found at the record's index field
                // rather than at the index argument.
                decorationSelect[decorationSelect[index].index].unlockDecoration = 2;
                imgBtnBuy[decorationSelect[index].index].gameObject.SetActive(false);
                txtBtBuy[decorationSelect[index].index].text = "Selected";
                imgColorBtnBuy[decorationSelect[index].index].sprite = sprBtnBuy[0];
                // The bought item is shown by its id, which is passed as the argument to
                // ShowGameObjectDecoration.
                GameManager.Instance.ShowGameObjectDecoration(decorationSelect[decorationSelect[index].index].id);
                GameManager.Instance.LogEventBuyDecoration("Buy_" + decorationSelect[index].nameDecoration);
                // Every other entry at state 2 drops to 1, shows Select and has its decoration
                // hidden. In this loop the UI arrays are indexed by i.
                for (int i = 0; i < decorationSelect.Length; i++)
                {
                    if (i != index && decorationSelect[i].unlockDecoration == 2)
                    {
                        decorationSelect[i].unlockDecoration = 1;
                        imgBtnBuy[i].gameObject.SetActive(false);

                        txtBtBuy[i].text = "Select";
                        imgColorBtnBuy[i].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration(decorationSelect[i].id);
                    }
                }
                // Matched against the nameclass text: a name containing "tuong" deactivates
                // GameManager.tuong, and one containing "car2" sets dataConfig.x2Seed.
                if (nameclass[index].Contains("tuong"))
                {
                    GameManager.Instance.tuong.SetActive(false);
                }
                if (nameclass[index].Contains("car2"))
                {
                    GameManager.Instance.dataConfig.x2Seed = true;
                }
            }
            else
            {
                // When gems are short, the shortage dialog opens, a No_Buy event is logged and the
                // shop deactivates itself, so the next open runs OnEnable again.
                GameManager.Instance.OpenThieuGem();
                GameManager.Instance.LogEventBuyDecoration("No_Buy" + decorationSelect[index].nameDecoration);
                gameObject.SetActive(false);
            }
        }
        else if (decorationSelect[decorationSelect[index].index].unlockDecoration == 1)
        {
            decorationSelect[decorationSelect[index].index].unlockDecoration = 2;
            imgBtnBuy[decorationSelect[index].index].gameObject.SetActive(false);
            txtBtBuy[decorationSelect[index].index].text = "Selected";
            imgColorBtnBuy[decorationSelect[index].index].sprite = sprBtnBuy[0];
            // This path shows the decoration by its nameclass string, while the purchase path uses
            // the record's id.
            GameManager.Instance.ShowGameObjectDecoration(nameclass[index]);
            for (int i = 0; i < decorationSelect.Length; i++)
            {
                if (i != index && decorationSelect[i].unlockDecoration == 2)
                {
                    decorationSelect[i].unlockDecoration = 1;
                    // Demoted entries are updated through their own index field in this loop.
                    imgBtnBuy[decorationSelect[i].index].gameObject.SetActive(false);
                    txtBtBuy[decorationSelect[i].index].text = "Select";
                    imgColorBtnBuy[decorationSelect[i].index].sprite = sprBtnBuy[1];
                    GameManager.Instance.HideGameObjectDecoration(decorationSelect[i].id);
                }
            }
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < nameclass.Length; i++)
        {
            // Each open re-reads the records, so states changed elsewhere are picked up.
            decorationSelect[i] = GameManager.Instance.GetBaseDecoration(nameclass[i]);

            if (decorationSelect[i].unlockDecoration == 0)
            {
                imgBtnBuy[decorationSelect[i].index].gameObject.SetActive(true);
                txtBtBuy[decorationSelect[i].index].text = decorationSelect[i].priceDecoration.ToString();
                imgColorBtnBuy[decorationSelect[i].index].sprite = sprBtnBuy[1];
            }
            else if (decorationSelect[i].unlockDecoration == 2)
            {
                imgBtnBuy[decorationSelect[i].index].gameObject.SetActive(false);
                txtBtBuy[decorationSelect[i].index].text = "Selected";
                imgColorBtnBuy[decorationSelect[i].index].sprite = sprBtnBuy[0];
            }
            else if (decorationSelect[i].unlockDecoration == 1)
            {
                imgBtnBuy[decorationSelect[i].index].gameObject.SetActive(false);
                txtBtBuy[decorationSelect[i].index].text = "Select";
                imgColorBtnBuy[decorationSelect[i].index].sprite = sprBtnBuy[1];
            }
            else if (decorationSelect[i].unlockDecoration == 3)
            {
                imgBtnBuy[decorationSelect[i].index].gameObject.SetActive(false);
                txtBtBuy[decorationSelect[i].index].text = "Gold Member";
                // State 3 uses the third button sprite and the Gold Member label.
                imgColorBtnBuy[decorationSelect[i].index].sprite = sprBtnBuy[2];
            }

        }

        // The carousel resets to its start. Cars 0–2 are shown, and Next appears only when there
        // are more than three cars.
        indexCar = 0;
        if (btnPreview.activeInHierarchy)
        {
            btnPreview.SetActive(false);
        }
        if (!btnNext.activeInHierarchy && car.Length > 3)
        {
            btnNext.SetActive(true);
        }
        for (int i = 0; i < car.Length; i++)
        {
            if (i < 3)
            {
                car[i].gameObject.SetActive(true);
            }
            else
            {
                car[i].gameObject.SetActive(false);
            }
        }
    }


    public void nextCar()
    {
        // The window can move until its last slot reaches the final car.
        if (indexCar < car.Length - 3)
        {
            indexCar += 1;
            // Sliding right hides the car leaving on the left and shows the one entering on the
            // right. With 5 cars, moving from 0 to 1 swaps car 0 for car 3, and moving from 1 to 2
            // swaps car 1 for car 4. That sets indexCar to 5 - 3, which hides Next.
            car[indexCar - 1].SetActive(false);
            car[indexCar + 2].SetActive(true);

            if (indexCar == car.Length - 3)
            {
                btnNext.SetActive(false);
                btnPreview.SetActive(true);
            }
            else
            {
                btnNext.SetActive(true);
                btnPreview.SetActive(true);
            }
        }
    }

    public void previewCar()
    {
        if (indexCar > 0)
        {
            indexCar -= 1;
            // Reverses nextCar by hiding the car just past the window and showing the new first
            // car.
            car[indexCar + 3].SetActive(false);
            car[indexCar].SetActive(true);
        }

        // The button states are set even when indexCar was already 0.
        if (indexCar == 0)
        {
            btnPreview.SetActive(false);
            btnNext.SetActive(true);
        }
        else
        {
            btnPreview.SetActive(true);
            btnNext.SetActive(true);
        }
    }
}
