/*
 * Starts an in-app purchase for a gold box; its callback grants the box at indexBox and logs a
 * ranking event for the listed indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOpenBoxGoldIap : MonoBehaviour {
	public int indexBox;
	public void buyGoldBox(string idIAP){
		IapControl.Instance.BuyProductID(idIAP, ()=>{
			GameManager.Instance.BuyGoldBoxIAP(indexBox);
			// Indexes not listed here still receive the box but log no event.
			switch(indexBox){
				case 6:GameManager.Instance.LogEventTop(0, 2);break;
				case 9:GameManager.Instance.LogEventTop(0, 3);break;
				case 14:GameManager.Instance.LogEventTop(0, 6);break;
				case 18:GameManager.Instance.LogEventTop(0, 5);break;
				case 23:GameManager.Instance.LogEventTop(0, 6);break;
				case 28:GameManager.Instance.LogEventTop(0, 7);break;
				case 30:GameManager.Instance.LogEventTop(0, 8);break;
				case 35:GameManager.Instance.LogEventTop(0, 9);break;
				case 40:GameManager.Instance.LogEventTop(0, 10);break;
			}
		});
	}
}
