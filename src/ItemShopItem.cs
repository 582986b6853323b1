/*
 * Fills and drives one shop entry in one of two modes. The first Init takes gold or seed items
 * from listGroundData and keeps them in structItem. The second Init takes gem or IAP items and
 * keeps the BaseItem in v. CheckPrice runs after each Init and on every enable; it enables or dims
 * the button by comparing the price with the matching currency. Buy uses stateBase to pick the
 * purchase route and checks the balance again before spending.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopItem : MonoBehaviour {
	public Image avaImg;
	public Image coinImg,farmeImg;
	public Image btImg;
	public Text desTxt;
	public Text priceTxt;
	/// <summary>
	/// Set only by the first Init; a null value means a gem or IAP entry, which CheckPrice always
	/// shows as affordable.
	/// </summary>
	public StructItemList structItem;
	public Button bt;
	/// <summary>
	/// Used by Buy for gem and IAP entries, where price and type come from the BaseItem rather than
	/// structItem.
	/// </summary>
	BaseItem v;
	BaseItem.State stateBase;

	/// <summary>
	/// Gold uses icon and frame element 0 and seed uses element 1. Any other state leaves
	/// structItem as it was from an earlier call.
	/// </summary>
	public void Init(int index,BaseItem b,BaseItem.State state){
		switch (state) {
		case BaseItem.State.gold:
			structItem = GameManager.Instance.listGroundData.structItemList [index];
			coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop [0];
			coinImg.SetNativeSize ();
			farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop [0];
			break;
		case BaseItem.State.seed:
			structItem = GameManager.Instance.listGroundData.itemSeedList [index];
			coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop [1];
			coinImg.SetNativeSize ();
			farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop [1];
			break;
		}
		if (!coinImg.gameObject.activeInHierarchy)
			coinImg.gameObject.SetActive (true);
		stateBase = state;
		 string description= string.Empty;
		if (structItem != null) {
			priceTxt.text = GameManager.Instance.GetTextUnit (structItem.price);
			// The text swaps the literal quoted tokens "Product" and "Value" in txtItem. Product
			// names come from listGroundData.data at structItem.index, except in the default
			// branch for idItem 15 and above.
			switch (structItem.idItem) {
			case 0:
				desTxt.text = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			case 1:
				desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			case 2:
				desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			case 3:
				description=b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
				desTxt.text = description.Replace("\"Value\"", structItem.value.ToString());
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			// This case always inserts 20 as the value, whatever structItem.value holds.
			case 25:
				description=b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
				desTxt.text = description.Replace("\"Value\"", "20");
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			case 4:
				desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
				// A value of 2 uses sprAva; any other value uses sprAvax3.
				if(structItem.value==2)
					avaImg.sprite = b.sprAva;
				else avaImg.sprite = b.sprAvax3;
				avaImg.SetNativeSize ();
				break;
			case 15:
				desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			case 14:
				desTxt.text = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
				avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).defaultGroundSpr;
				avaImg.SetNativeSize ();
				break;
			default:
				// idItem values below 15 reaching here take their product from structItem.index
				// and show its ground sprite.
				if (structItem.idItem < 15) {
					description=b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
					desTxt.text = description.Replace("\"Value\"", structItem.value.ToString());
					avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).defaultGroundSpr;
					avaImg.SetNativeSize ();
				} else {
					// Since 15 and 25 have their own cases, this branch gets idItem 16 or above,
					// which maps to data[idItem-16]: idItem 16 gives data[0] and 20 gives data[4].
					description=b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.idItem-16].idProduct).nameProduct);
					desTxt.text = description.Replace("\"Value\"", structItem.value.ToString());
					avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.idItem-16].idProduct).defaultGroundSpr;
					avaImg.SetNativeSize ();
				}
				break;
			}
		}
		CheckPrice();
	}
	/// <summary>
	/// Clears structItem so that CheckPrice treats this entry as always affordable; gem
	/// affordability is checked only in Buy.
	/// </summary>
	public void Init(BaseItem b,BaseItem.State state){
		v = b;
		structItem = null;
		switch (state) {
		case BaseItem.State.gem:
			stateBase = BaseItem.State.gem;
			if (!coinImg.gameObject.activeInHierarchy)
				coinImg.gameObject.SetActive (true);
			coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop [2];
			coinImg.SetNativeSize ();
			farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop [2];
			switch (b.idTypeItem) {
			case 26:
				priceTxt.text = b.basePrice + "";
				// Type 26 inserts the gem profit scale, formatted by GetTextUnit, into its
				// description.
				desTxt.text = b.txtItem.Replace("\"Value\"",GameManager.Instance.GetTextUnit(GameManager.Instance.dataConfig.scaleProfitGem));
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			default :
				priceTxt.text = b.basePrice + "";
				desTxt.text = b.txtItem;
				avaImg.sprite = b.sprAva;
				avaImg.SetNativeSize ();
				break;
			}
			break;
		// IAP prices show with a "$" prefix and no coin icon, using frame element 3.
		case BaseItem.State.iap:
			stateBase = BaseItem.State.iap;
			if (coinImg.gameObject.activeInHierarchy)
				coinImg.gameObject.SetActive (false);
			priceTxt.text = "$" + b.basePrice;
			desTxt.text = b.txtItem;
			avaImg.sprite = b.sprAva;
			avaImg.SetNativeSize ();
			farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop [3];
			break;
		}
		CheckPrice();
	}
	/// <summary>
	/// Balances may change while the entry is hidden, so the button state is refreshed each time it
	/// is shown.
	/// </summary>
	void OnEnable(){
		CheckPrice ();
	}
	/// <summary>
	/// Gold entries compare the price with Profit and seed entries with Seed. A shortfall disables
	/// the button, swaps its sprite and halves the alpha of the icon and text, then returns false.
	/// All other cases restore the enabled look and return true.
	/// </summary>
	public bool CheckPrice(){
		// An inactive object always gets the enabled look and returns true without checking its
		// price.
		if (this.gameObject.activeSelf) {
			if (structItem != null) {
				switch (structItem.state) {
				case BaseItem.State.gold:
					if (structItem.price <= GameManager.Instance.Profit) {
						bt.interactable = true;
						btImg.sprite = GameManager.Instance.uIControl.btShopSpr [0];
						coinImg.color = new Color (1f, 1f, 1f, 1f);
						priceTxt.color = new Color32 (62, 62, 62, 255);
						return true;
					} else {
						bt.interactable = false;
						btImg.sprite = GameManager.Instance.uIControl.btShopSpr [1];
						coinImg.color = new Color (1f, 1f, 1f, 0.5f);
						priceTxt.color = new Color32 (62, 62, 62, 122);
						return false;
					}
				case BaseItem.State.seed:
					if (structItem.price <= GameManager.Instance.Seed) {
						bt.interactable = true;
						btImg.sprite = GameManager.Instance.uIControl.btShopSpr [0];
						coinImg.color = new Color (1f, 1f, 1f, 1f);
						priceTxt.color = new Color32 (62, 62, 62, 255);
						return true;
					} else {
						bt.interactable = false;
						btImg.sprite = GameManager.Instance.uIControl.btShopSpr [1];
						coinImg.color = new Color (1f, 1f, 1f, 0.5f);
						priceTxt.color = new Color32 (62, 62, 62, 122);
						return false;
					}
				}
			}
			bt.interactable = true;
			btImg.sprite = GameManager.Instance.uIControl.btShopSpr [0];
			coinImg.color = new Color (1f, 1f, 1f, 1f);
			priceTxt.color = new Color32 (62, 62, 62, 255);
			return true;
		} else {
			bt.interactable = true;
			btImg.sprite = GameManager.Instance.uIControl.btShopSpr [0];
			coinImg.color = new Color (1f, 1f, 1f, 1f);
			priceTxt.color = new Color32 (62, 62, 62, 255);
			return true;
		}
	}
	/// <summary>
	/// The balance is checked again here because it can change after CheckPrice last ran.
	/// </summary>
	public void Buy(){
		switch (stateBase) {
		case BaseItem.State.gold:
			if (structItem.price <= GameManager.Instance.Profit) {
				GameManager.Instance.buyItemGold (structItem);
				GameManager.Instance.audioControl.BuyGold ();
			}
			break;
		case BaseItem.State.seed:
			if (structItem.price <= GameManager.Instance.Seed) {
				// A ratio below 2 means the price is more than half the current Seed. With Seed
				// 300 and price 100 the ratio is 3, so the normal seed purchase runs.
				if (GameManager.Instance.Seed / structItem.price < 2) {
					GameManager.Instance.audioControl.Discover (0);
					GameManager.Instance.BuyItemSeedOver50 (structItem);
				} else {
					GameManager.Instance.buyItemSeed (structItem);
					GameManager.Instance.audioControl.BuySeed ();
				}
			}
			break;
		// A shortfall buys nothing; it opens the OpenThieuGem panel and logs the item name with
		// the "_no_cash" suffix.
		case BaseItem.State.gem:
			if (v.basePrice <= GameManager.Instance.Gem) {
				GameManager.Instance.BuyItemGem (v.idTypeItem);
				GameManager.Instance.nameCashClick = v.name;
			} else {
				GameManager.Instance.OpenThieuGem ();
				GameManager.Instance.LogEventClickTabCash (v.name, v.name + "_no_cash");
			}
			break;
		case BaseItem.State.iap:
			// Each type from 33 to 38 maps to a fixed product ID and is bought with a null
			// callback; any other type does nothing.
			switch (v.idTypeItem) {
			case 33:
				IapControl.Instance.BuyProductID("cattray", null);
				GameManager.Instance.LogEventClickTabIap ("Cat_Tray");
				break;
			case 34:
				IapControl.Instance.BuyProductID("dogbowl", null);
				GameManager.Instance.LogEventClickTabIap ("Valise_Cash");
				break;
			case 35:
				IapControl.Instance.BuyProductID("fishtank", null);
				GameManager.Instance.LogEventClickTabIap ("Gum_Cash");
				break;
			case 36:
				IapControl.Instance.BuyProductID("foxtank", null);
				GameManager.Instance.LogEventClickTabIap ("Drone_Cash");
				break;
			case 37:
				IapControl.Instance.BuyProductID("pony", null);
				GameManager.Instance.LogEventClickTabIap ("Bin_Cash");
				break;
			case 38:
				IapControl.Instance.BuyProductID("planet", null);
				GameManager.Instance.LogEventClickTabIap ("Car_Cash");
				break;
			}
			break;
		}
	}
}
