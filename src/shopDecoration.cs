/*
 * Buys and toggles decorations by id. buy fetches the record through GetBaseDecoration and moves
 * it from 0 to 2 with a gem payment, from 1 to 2 to select it, or from 2 to 1 to deselect it, and
 * shows or hides the item to match. OnEnable refreshes the buttons for the first three names. The
 * button arrays are indexed by each record's index field.
 */
using UnityEngine;
using UnityEngine.UI;


public class shopDecoration : MonoBehaviour
{
    public Text[] txtBtBuy;
    public Image[] imgBtnBuy;

    public string[] name;

    public void buy(string id)
    {
        ListDecoration listDecoration = GameManager.Instance.GetBaseDecoration(id);
        // State 0 is unbought, so a purchase is attempted only in that state.
        if (listDecoration.unlockDecoration == 0)
        {
            // Gems are deducted, added to CashSpend and logged before the item is marked selected.
            if (GameManager.Instance.Gem >= listDecoration.priceDecoration)
            {
                GameManager.Instance.Gem -= listDecoration.priceDecoration;
                GameManager.Instance.CashSpend += listDecoration.priceDecoration;
                GameManager.Instance.LogEventTop(listDecoration.priceDecoration, 0);

                listDecoration.unlockDecoration = 2;
                imgBtnBuy[listDecoration.index].gameObject.SetActive(false);
                txtBtBuy[listDecoration.index].text = "Selected";
                GameManager.Instance.ShowGameObjectDecoration(id);
                GameManager.Instance.LogEventBuyDecoration("Buy_" + listDecoration.nameDecoration);
            }
            else
            {
                // When gems are short, the shortage dialog opens, a "_No_Cash" event is logged and
                // the shop deactivates itself.
                GameManager.Instance.OpenThieuGem();
                GameManager.Instance.LogEventBuyDecoration("Buy_" + listDecoration.nameDecoration + "_No_Cash");
                gameObject.SetActive(false);
            }
        }
        else if (listDecoration.unlockDecoration == 1)
        {
            listDecoration.unlockDecoration = 2;
            imgBtnBuy[listDecoration.index].gameObject.SetActive(false);
            txtBtBuy[listDecoration.index].text = "Selected";
            GameManager.Instance.ShowGameObjectDecoration(id);
        }
        else if (listDecoration.unlockDecoration == 2)
        {
            listDecoration.unlockDecoration = 1;
            imgBtnBuy[listDecoration.index].gameObject.SetActive(false);
            txtBtBuy[listDecoration.index].text = "Select";
            GameManager.Instance.HideGameObjectDecoration(id);
        }
    }

    private void OnEnable()
    {
        // Fixed to three entries, so name must hold at least three ids.
        for (int i = 0; i <= 2; i++)
        {
            ListDecoration listDecoration = GameManager.Instance.GetBaseDecoration(name[i]);

            if (listDecoration.unlockDecoration == 0)
            {
                imgBtnBuy[listDecoration.index].gameObject.SetActive(true);
                txtBtBuy[listDecoration.index].text = listDecoration.priceDecoration.ToString();
            }
            else if (listDecoration.unlockDecoration == 2)
            {
                imgBtnBuy[listDecoration.index].gameObject.SetActive(false);
                txtBtBuy[listDecoration.index].text = "Selected";
            }
            else
            {
                imgBtnBuy[listDecoration.index].gameObject.SetActive(false);
                txtBtBuy[listDecoration.index].text = "Select";
            }
        }
    }
}
