/*
 * Updates an open-box button: while free boxes remain it shows the free count, otherwise a price
 * that triples with each box opened, with a button sprite that depends on whether Profit covers
 * that price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOpenBox : MonoBehaviour {
	public Image btImg;
	public Text txtPrice,txtFreeCount;
	public GameObject objTien,freeObj;
	double price = 0;
	public void Init(){
		if(GameManager.Instance.CountFreeBox>0){
			txtPrice.text="Free";
			txtFreeCount.text=GameManager.Instance.CountFreeBox+"";
			if(!freeObj.activeSelf) freeObj.SetActive(true);
			if(objTien.activeSelf) objTien.SetActive(false);
			btImg.sprite=GameManager.Instance.uIControl.btShopSpr[0];
		}else{
			// With countOpenBox 0 the price is 1e19, and with 2 it is 1e19 times 9, which is 9e19.
			price=System.Math.Pow(10,19)*System.Math.Pow(3,GameManager.Instance.dataConfig.countOpenBox);
			txtPrice.text=GameManager.Instance.GetTextUnit(price);
			if(price<=GameManager.Instance.Profit){
				btImg.sprite=GameManager.Instance.uIControl.btShopSpr[0];
			}else{
				btImg.sprite=GameManager.Instance.uIControl.btShopSpr[1];
			}
			if(freeObj.activeSelf) freeObj.SetActive(false);
			if(!objTien.activeSelf) objTien.SetActive(true);
		}
	}
}
