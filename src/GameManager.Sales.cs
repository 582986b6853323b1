/*
 * Picks which sale offer to show, shows its popup, and also handles the social reward buttons, the
 * in-app unlock packs, the suffix table and the tutorial's HUD steps. CallSale and GetNewSale
 * share the same choice rules and write dataConfig.indexSale, idProfitsSale and timeShowSale.
 * CallSale shows the chosen popup; GetNewSale only re-picks. GetNewSale reads
 * dataConfig.firstTime, which CallSale stamps on its first run. The unlock methods change
 * dataConfig.dataZiggProducts and listLock inside the callback they pass to IapControl, while the
 * sale panel is hidden at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoSheets;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Firebase.Analytics;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Shared handle to the manager; the purchase callbacks below reach LogEventTop through it.
	/// </summary>
	public static GameManager Instance = null;

	public void CallSale()
	{
		// Outside StateGame.normal nothing is picked, logged or shown.
		if (stateGame == StateGame.normal)
		{
			// Logs the index as it stands before this call may replace it, so it names the offer
			// picked last time.
			LogEventClickButtonSale(dataConfig.indexSale.ToString(), PlayerPrefs.GetString("icon"));

			// The first call seeds both timestamps. From then on firstTime measures the one-day
			// limit and timeShowSale measures the two-hour limit.
			if (dataConfig.firstTime == string.Empty)
			{
				dataConfig.firstTime = WriteTimestamp(UnbiasedTime.Instance.Now());
				dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());

				// Range(0,100) gives 0..99, and each remainder mod 4 occurs 25 times. So indices
				// 0, 1 and 2 and Haul each get 25%.
				int rand = UnityEngine.Random.Range(0,100) % 4;

				if(rand <3){
					dataConfig.indexSale = rand;
					// A NewPlant offer needs a product to sell, taken at random from listLock, so
					// listLock must hold at least one entry here.
					if(dataConfig.indexSale == (int)SaleType.NewPlant){
						dataConfig.idProfitsSale = listLock[UnityEngine.Random.Range(0,listLock.Count)].idProduct;
					}
				}else{
					dataConfig.indexSale = (int)SaleType.Haul;
				}
			}
			else if ((UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.timeShowSale)).TotalHours >= 2)){
				dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
				
				// After the first day, the pool holds each offer the player's state allows, once
				// each, and one is drawn evenly. With four entries, each has 25%.
				if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 1)
				{
					List<int> listSale = new List<int>();
					if(dataConfig.scaleSun == 2){
						listSale.Add((int)SaleType.Sun);
					}
					if(dataConfig.scaleCloud == 2){
						listSale.Add((int)SaleType.Cloud);
					}
					if(dataConfig.scaleLoa == 2){
						listSale.Add((int)SaleType.Haul);
					}
					if(listLock.Count >0){
						listSale.Add((int)SaleType.NewPlant);
					}
					if(dataConfig.indexOpenLastGround >= 5){
						if(!dataConfig.SunRain100){
							listSale.Add((int)SaleType.Fireplace);
						}
						listSale.Add((int)SaleType.Underlight);
						listSale.Add((int)SaleType.Fupa);
					}
					if(dataConfig.indexOpenLastGround >= 9){
						listSale.Add((int)SaleType.AirDrone);
					}
					if(!dataConfig.buyMonthPack){
						listSale.Add((int)SaleType.MonthPack);
					}
					if(dataConfig.xOfflineProfit!= 5){
						listSale.Add((int)SaleType.Wall);
					}

					if(!dataConfig.buyFullAds){
						listSale.Add((int)SaleType.RemoveAds);
					}
	
					// An empty pool hides the sale button and returns before any popup or product
					// id is set.
					if (listSale.Count == 0)
					{
						uIControl.saleBt.SetActive(false);
						return;
					}
					else{
						dataConfig.indexSale = listSale[UnityEngine.Random.Range(0, listSale.Count)];
					}
				}
				else
				{	
					if(dataConfig.scaleSun == 2 && dataConfig.scaleCloud ==2 && dataConfig.scaleLoa == 2){
						int rand = UnityEngine.Random.Range(0,100) % 4;
						if(rand < 3){
							dataConfig.indexSale = rand;
						}else{
							dataConfig.indexSale = (int)SaleType.Haul;
						}
					}else if(dataConfig.scaleCloud == 4){
						if(dataConfig.scaleLoa == 4 || dataConfig.scaleSun == 4){
							// With cloud and haul scale at 4, it is half NewPlant and half Sun. If
							// listLock is empty, the NewPlant half leaves indexSale at its
							// previous value.
							if(dataConfig.scaleLoa == 4){
								int rand1 = UnityEngine.Random.Range(0,100) % 2;
								if(rand1 == 0){
									if(listLock.Count>0){
									dataConfig.indexSale = (int)SaleType.NewPlant;
									}
								}else{
									dataConfig.indexSale = (int)SaleType.Sun;
								}
							}else{
								int rand1 = UnityEngine.Random.Range(0,100) % 2;
								if(rand1 == 0){
									if(listLock.Count >0){
									dataConfig.indexSale = (int)SaleType.NewPlant;
									}
								}else{
									dataConfig.indexSale = (int)SaleType.Haul;
								}
							}
						}else{
							// Remainders of 0..99 mod 3 are 0 (34 times), 1 (33) and 2 (33). So
							// index 1 gets 34%, index 2 gets 33% and Haul gets 33%.
							int rand1 = UnityEngine.Random.Range(0,100) % 3;
							if(rand1 < 2){
								dataConfig.indexSale = rand1 +1;
							}else{
								dataConfig.indexSale = (int)SaleType.Haul;
							}
						}
					}else if(dataConfig.scaleLoa == 4){
						// With scaleSun at 2, the index is 0, 1 or 2 at 34/33/33%. Otherwise it is
						// NewPlant, but only if listLock has entries.
						if(dataConfig.scaleSun == 2){
							int rand2 = UnityEngine.Random.Range(0,100) % 3;
							dataConfig.indexSale = rand2;
						}else{
							if(listLock.Count>0){
							dataConfig.indexSale = (int)SaleType.NewPlant;
							}
						}
					}else{
						// Remainder 1 becomes Haul, and 0 or 2 is used as the index directly. That
						// gives index 0 at 34%, Haul at 33% and index 2 at 33%.
						int rand = UnityEngine.Random.Range(0,100) % 3;
						if(rand== 1){
							dataConfig.indexSale = (int)SaleType.Haul;
						}else{
							dataConfig.indexSale = rand;
						}
					}
				}

				// Only NewPlant and Fupa need a product id, which popups 2 and 5 receive through
				// Init.
				switch (dataConfig.indexSale)
				{
				case (int)SaleType.NewPlant:
					dataConfig.idProfitsSale = listLock[UnityEngine.Random.Range(0, listLock.Count)].idProduct;
					break;
				case (int)SaleType.Fupa:
					// Each tier is tried in turn. Legendary gets 1/4, rare gets 3/4·1/3 = 1/4,
					// common gets 1/2·1/2 = 1/4, and uncommon gets the last 1/4. Every list used
					// must be non-empty.
					if (UnityEngine.Random.Range(0, 4) == 0)
					{
						dataConfig.idProfitsSale = listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)].idProduct;
					}
					else if (UnityEngine.Random.Range(0, 3) == 0)
					{
						dataConfig.idProfitsSale = listRare[UnityEngine.Random.Range(0, listRare.Count)].idProduct;
					}
					else if (UnityEngine.Random.Range(0, 2) == 0)
					{
						dataConfig.idProfitsSale = listCommon[UnityEngine.Random.Range(0, listCommon.Count)].idProduct;
					}
					else
					{
						dataConfig.idProfitsSale = listUncommon[UnityEngine.Random.Range(0, listUncommon.Count)].idProduct;
					}
					break;
				}
			}

			// This check comes after the pick, so during the tutorial steps 0..9 the new offer and
			// timestamps are still saved, but the button stays hidden.
			if (dataConfig.indexTur <= 9)
			{
				uIControl.saleBt.SetActive(false);
				return;
			}
			
			if(!uIControl.saleBt.activeSelf){
				uIControl.saleBt.SetActive(true);
			}
			// Before the popup opens, product animations stop, uIControl.obj is hidden and the
			// gameplay view is made visible.
			ChangeActiveAnimationProduct(false);
			if(uIControl.obj.activeSelf){
				uIControl.obj.SetActive(false);
			}
			if(!uIControl.gameplayObj.activeSelf){
				uIControl.gameplayObj.SetActive(true);
			}
			
			// Each popup prefab is instantiated under uIControl.transform the first time its index
			// comes up, then reused. Init refreshes it, and its countdown runs as a coroutine on
			// this manager. An index outside 0..10 shows nothing.
			switch (dataConfig.indexSale)
			{
			case 0:
				if(sale0Scripts == null){
					sale0Scripts = Instantiate(sale0,uIControl.transform).GetComponent<Sale0>();
				}
				sale0Scripts.Init();
				StartCoroutine(sale0Scripts.CountDownTimeSale());
				break;
			case 1:
				if(sale1Scripts == null){
					sale1Scripts = Instantiate(sale1,uIControl.transform).GetComponent<Sale1>();
				}
				sale1Scripts.Init();
				StartCoroutine(sale1Scripts.CountDownTimeSale());
				break;
			case 2:
				if(sale2Scripts == null){
					sale2Scripts = Instantiate(sale2,uIControl.transform).GetComponent<Sale2>();
				}
				sale2Scripts.Init(dataConfig.idProfitsSale);
				StartCoroutine(sale2Scripts.CountDownTimeSale());
				break;
			case 3:
				if(sale3Scripts == null){
					sale3Scripts = Instantiate(sale3,uIControl.transform).GetComponent<Sale3>();
				}
				sale3Scripts.Init();
				StartCoroutine(sale3Scripts.CountDownTimeSale());
				break;
			case 4:
				if(sale4Scripts == null){
					sale4Scripts = Instantiate(sale4,uIControl.transform).GetComponent<Sale4>();
				}
				sale4Scripts.Init();
				StartCoroutine(sale4Scripts.CountDownTimeSale());
				break;
			case 5:
				if(sale5Scripts == null){
					sale5Scripts = Instantiate(sale5,uIControl.transform).GetComponent<Sale5>();
				}
				sale5Scripts.Init(dataConfig.idProfitsSale);
				StartCoroutine(sale5Scripts.CountDownTimeSale());
				break;
			case 6:
				if(sale6Scripts == null){
					sale6Scripts = Instantiate(sale6,uIControl.transform).GetComponent<Sale6>();
				}
				sale6Scripts.Init();
				StartCoroutine(sale6Scripts.CountDownTimeSale());
				break;
			case 7:
				if(sale7Scripts == null){
					sale7Scripts = Instantiate(sale7,uIControl.transform).GetComponent<Sale7>();
				}
				sale7Scripts.Init();
				StartCoroutine(sale7Scripts.CountDownTimeSale());
				break;
			case 8:
				if(sale8Scripts == null){
					sale8Scripts = Instantiate(sale8,uIControl.transform).GetComponent<Sale8>();
				}
				sale8Scripts.Init();
				StartCoroutine(sale8Scripts.CountDownTimeSale());
				break;
			case 9:
				if(sale9Scripts == null){
					sale9Scripts = Instantiate(sale9,uIControl.transform).GetComponent<Sale9>();
				}
				sale9Scripts.Init();
				StartCoroutine(sale9Scripts.CountDownTimeSale());
				break;
			case 10:
				if(sale10Scripts == null){
					sale10Scripts = Instantiate(sale10,uIControl.transform).GetComponent<Sale10>();
				}
				sale10Scripts.Init();
				StartCoroutine(sale10Scripts.CountDownTimeSale());
				break;
			}
		}
	}
	/// <summary>
	/// Same choice rules as CallSale's two-hour branch, but with no state check, no time limit and
	/// no popup. It always restamps timeShowSale, so CallSale's next re-pick is two hours from now.
	/// </summary>
	public void GetNewSale ()
	{
		dataConfig.timeShowSale = WriteTimestamp(UnbiasedTime.Instance.Now());
        if (UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(dataConfig.firstTime)).TotalDays >= 1)
        {
			List<int> listSale = new List<int>();
			if(dataConfig.scaleSun == 2){
				listSale.Add((int)SaleType.Sun);
			}
			if(dataConfig.scaleCloud == 2){
				listSale.Add((int)SaleType.Cloud);
			}
			if(dataConfig.scaleLoa == 2){
				listSale.Add((int)SaleType.Haul);
			}
			if(listLock.Count >0){
				listSale.Add((int)SaleType.NewPlant);
			}
			if(dataConfig.indexOpenLastGround >= 5){
				if(!dataConfig.SunRain100){
					listSale.Add((int)SaleType.Fireplace);
				}
				listSale.Add((int)SaleType.Underlight);
				listSale.Add((int)SaleType.Fupa);
			}
			if(dataConfig.indexOpenLastGround >= 9){
				listSale.Add((int)SaleType.AirDrone);
			}
			if(!dataConfig.buyMonthPack){
				listSale.Add((int)SaleType.MonthPack);
			}
			if(dataConfig.xOfflineProfit!= 5){
				listSale.Add((int)SaleType.Wall);
			}

			if(!dataConfig.buyFullAds){
				listSale.Add((int)SaleType.RemoveAds);
			}
	
			// An empty pool hides the button and returns early, leaving idProfitsSale as it was.
			if (listSale.Count == 0)
			{
				uIControl.saleBt.SetActive(false);
				return;
			}
			else{
				Debug.Log(listSale.Count);
				dataConfig.indexSale = listSale[UnityEngine.Random.Range(0, listSale.Count)];
			}
        }else{
			if(dataConfig.scaleSun == 2 && dataConfig.scaleCloud ==2 && dataConfig.scaleLoa == 2){
						int rand = UnityEngine.Random.Range(0,100) % 4;
						if(rand < 3){
							dataConfig.indexSale = rand;
						}else{
							dataConfig.indexSale = (int)SaleType.Haul;
						}
					}else if(dataConfig.scaleCloud == 4){
						if(dataConfig.scaleLoa == 4 || dataConfig.scaleSun == 4){
							if(dataConfig.scaleLoa == 4){
								int rand1 = UnityEngine.Random.Range(0,100) % 2;
								if(rand1 == 0){
									if(listLock.Count>0){
									dataConfig.indexSale = (int)SaleType.NewPlant;
									}
								}else{
									dataConfig.indexSale = (int)SaleType.Sun;
								}
							}else{
								int rand1 = UnityEngine.Random.Range(0,100) % 2;
								if(rand1 == 0){
									if(listLock.Count >0){
									dataConfig.indexSale = (int)SaleType.NewPlant;
									}
								}else{
									dataConfig.indexSale = (int)SaleType.Haul;
								}
							}
						}else{
							int rand1 = UnityEngine.Random.Range(0,100) % 3;
							if(rand1 < 2){
								dataConfig.indexSale = rand1 +1;
							}else{
								dataConfig.indexSale = (int)SaleType.Haul;
							}
						}
					}else if(dataConfig.scaleLoa == 4){
						if(dataConfig.scaleSun == 2){
							int rand2 = UnityEngine.Random.Range(0,100) % 3;
							dataConfig.indexSale = rand2;
						}else{
							if(listLock.Count>0){
							dataConfig.indexSale = (int)SaleType.NewPlant;
							}
						}
					}else{
						int rand = UnityEngine.Random.Range(0,100) % 3;
						if(rand== 1){
							dataConfig.indexSale = (int)SaleType.Haul;
						}else{
							dataConfig.indexSale = rand;
						}
					}
		}

		// Gives NewPlant and Fupa their product id, with the same 25% tier split as in CallSale.
		switch (dataConfig.indexSale)
		{
		case (int)SaleType.NewPlant:
			dataConfig.idProfitsSale = listLock[UnityEngine.Random.Range(0, listLock.Count)].idProduct;
			break;
		case (int)SaleType.Fupa:
			if (UnityEngine.Random.Range(0, 4) == 0)
			{
				dataConfig.idProfitsSale = listLegendary[UnityEngine.Random.Range(0, listLegendary.Count)].idProduct;
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				dataConfig.idProfitsSale = listRare[UnityEngine.Random.Range(0, listRare.Count)].idProduct;
			}
			else if (UnityEngine.Random.Range(0, 2) == 0)
			{
				dataConfig.idProfitsSale = listCommon[UnityEngine.Random.Range(0, listCommon.Count)].idProduct;
			}
			else
			{
				dataConfig.idProfitsSale = listUncommon[UnityEngine.Random.Range(0, listUncommon.Count)].idProduct;
			}
			break;
		}
	}

	public void showRate()
	{
		popupRate.SetActive(true);
	}

	/// <summary>
	/// Spawns six coin effects at positionGround[2], 0.1 s apart. Tutorial step 7 uses it to show
	/// its profit gift.
	/// </summary>
	private IEnumerator runInitCoin()
	{
		for (int i = 0; i < 6; i++)
		{
			InitCoin(positionGround[2].transform);
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// The PlayerPrefs flag makes the reward one-time. The first share pays 30 gems, also added to
	/// CashEarn, plays seven gem effects (i runs 0..6) and hides the button. Later calls only
	/// share.
	/// </summary>
	public void shareFB()
	{
		if (PlayerPrefs.GetInt("shareFB") == 0)
		{
			Fbcontrol.Instance.ShareFb();
			PlayerPrefs.SetInt("shareFB", 1);
			Gem += 30;
			CashEarn += 30;
			for (int i = 0; i <= 6; i++)
			{
				InitGem(btnShareFB.transform);
			}
			btnShareFB.SetActive(false);
		}
		else
		{
			Fbcontrol.Instance.ShareFb();
		}
	}
	/// <summary>
	/// Same one-time pattern with 50 gems, keyed on "likeFB". The button to hide is passed in
	/// rather than held in a field.
	/// </summary>
	public void likeFB(GameObject like)
	{
		if (PlayerPrefs.GetInt("likeFB") == 0)
		{
			Application.OpenURL("https://www.facebook.com/example-page-000000");
			PlayerPrefs.SetInt("likeFB", 1);
			Gem += 50;
			CashEarn += 50;
			for (int i = 0; i <= 6; i++)
			{
				InitGem(like.transform);
			}
			like.SetActive(false);
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/example-page-000000");
		}
	}
	/// <summary>
	/// One-time 30-gem reward keyed on "subYoutube". Later calls only open the page.
	/// </summary>
	public void yotube()
	{
		if (PlayerPrefs.GetInt("subYoutube") == 0)
		{
			Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
			PlayerPrefs.SetInt("subYoutube", 1);
			Gem += 30;
			CashEarn += 30;

			for (int i = 0; i <= 6; i++)
			{
				InitGem(btnYoutube.transform);
			}
			btnYoutube.SetActive(false);
		}
		else
		{
			Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
		}
	}
	/// <summary>
	/// The panel toggles only in StateGame.normal.
	/// </summary>
	public void showPanelTrangTri(GameObject panel)
	{
		if (stateGame == StateGame.normal)
		{
			if (panel.activeInHierarchy)
			{
				panel.SetActive(false);
			}
			else
			{
				panel.SetActive(true);
			}
		}
		// Mission progress is counted by panel name on every call, whether the panel opened,
		// closed or stayed as it was. Renaming one of these objects stops its mission from
		// counting.
		if(panel.name =="ShopHangRao"){
            CheckMission((int)MissionType.purchase_Fence, 1);
        }else if(panel.name == "ShopTuong"){
            CheckMission((int)MissionType.purchasestories, 1);
        }else if(panel.name == "ShopDogCat"){
            CheckMission((int)MissionType.Purchase_cat_dog, 1);
        }else if(panel.name == "ShopCar"){
            CheckMission((int)MissionType.Upgrade_car, 1);
        }
	}
	/// <summary>
	/// Inside the purchase callback, each common product still at index 0 is marked unlocked and
	/// removed from listLock. That also removes it from the NewPlant sale pool.
	/// </summary>
	public void unlockAllCommon()
	{
		IapControl.Instance.BuyProductID("unlockallcommon", () =>
		{
			for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
			{
				if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == Quality.common)
				{
					if (dataConfig.dataZiggProducts[i].index == 0)
					{
						listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
						dataConfig.dataZiggProducts[i].index = (int)IndexProduct.unlock;
					}
				}
			}
			dataConfig.buyAllCommon = true;

			LogEventTop(0, 10.0);
		});
		// Runs right after BuyProductID returns, so the sale panel closes without waiting for the
		// callback.
		panelSale.SetActive(false);
	}

	/// <summary>
	/// Same as the common pack, but for uncommon products. It also clears changeListProductZigg.
	/// </summary>
	public void unlockAllUncommon()
	{
		IapControl.Instance.BuyProductID("unlockalluncommon", () =>
		{
			for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
			{
				if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == Quality.uncommon)
				{
					if (dataConfig.dataZiggProducts[i].index == 0)
					{
						listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
						dataConfig.dataZiggProducts[i].index = (int)IndexProduct.unlock;
					}
				}
			}
			dataConfig.buyAllUncommon = true;
			changeListProductZigg = false;
			Instance.LogEventTop(0, 10.0);
		});
		panelSale.SetActive(false);
	}

	public void unlockAllVip()
	{
		IapControl.Instance.BuyProductID("unlockallvip", () =>
		{
			for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
			{
				// Only products at index 0 or 1 are touched. Vip ones move to IndexProduct.buy and
				// leave listLock.
				if (dataConfig.dataZiggProducts[i].index < 2)
				{
					if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem == Quality.vip)
					{
						dataConfig.dataZiggProducts[i].index = (int)IndexProduct.buy;
						listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
					}
				}
			}
			dataConfig.buyAllvip = true;
			changeListProductZigg = false;

			Instance.LogEventTop(0, 40.0);
		});
		panelSale.SetActive(false);
	}

	public void unlockAllGolden()
	{
		IapControl.Instance.BuyProductID("unlockallgoldenplantnew", () =>
		{
			for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
			{
				if (dataConfig.dataZiggProducts[i].index < 2)
				{
					// Golden products are found by the substring "golden" in their id and set to
					// index 2.
					if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden"))
					{
						dataConfig.dataZiggProducts[i].index = 2;
						listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct));
					}
				}
			}
			dataConfig.buyGolden = true;
			changeListProductZigg = false;
			Instance.LogEventTop(0, 22.0);
		});
		panelSale.SetActive(false);
	}

	public void buyGoldMember()
	{
		IapControl.Instance.BuyProductID("buygoldmember", () =>
		{
			// Ids matching the excluded names are left alone. The six listed ids are raised to
			// unlockDecoration 2 and shown. Any other decoration at 2 drops to 1 and is hidden.
			for (int i = 0; i < dataConfig.listDecoration.Count; i++)
			{
				string _id = dataConfig.listDecoration[i].id;
				if (!_id.Contains("tivi") && !_id.Contains("sofa") && _id != "dog" && _id != "cat" && _id != "vet" && !_id.Contains("hangrao") && !_id.Contains("trash"))
				{
					if (_id == "dieuhoa2" || _id == "pump2" || _id == "car4" || _id == "tuong4" || _id == "dronex3" || _id == "den2")
					{
						GetBaseDecoration(_id).unlockDecoration = 2;
						ShowGameObjectDecoration(_id);
					}
					else if (GetBaseDecoration(_id).unlockDecoration == 2)
					{
						HideGameObjectDecoration(_id);
						GetBaseDecoration(_id).unlockDecoration = 1;
					}
				}
			}
			// Sets offline profit to 3. Since the Wall offer is pooled while xOfflineProfit is not
			// 5, the Wall offer stays eligible after this pack.
			dataConfig.xOfflineProfit = 3;
			Gem += 1000;
			for (int i = 0; i < 6; i++)
			{
				InitGem(panelSale.transform);
			}
			tuong.SetActive(false);
			dataConfig.buyGoldMember = true;
			LogEventTop(0, 15.0);
		});
		panelSale.SetActive(false);
	}
	/// <summary>
	/// Waits 8 seconds, then plays the animator's "out" state.
	/// </summary>
	public IEnumerator hideGameObject(Animator hideObject){
        yield return new WaitForSeconds(8f);
        hideObject.Play("out");
    }

	/// <summary>
	/// Number suffixes: K, M, B, T, then aa..zz, Aa..Az and AA..ZZ, 82 members in all. Values
	/// follow the listed order from 0, so inserting or reordering a member shifts every later
	/// value.
	/// </summary>
	private enum UnitString
	{
		K,
		M,
		B,
		T,
		aa,
		bb,
		cc,
		dd,
		ee,
		ff,
		gg,
		hh,
		ii,
		jj,
		kk,
		ll,
		mm,
		nn,
		oo,
		pp,
		qq,
		rr,
		ss,
		tt,
		uu,
		vv,
		ww,
		xx,
		yy,
		zz,
		Aa,
		Ab,
		Ac,
		Ad,
		Ae,
		Af,
		Ag,
		Ah,
		Ai,
		Aj,
		Ak,
		Al,
		Am,
		An,
		Ao,
		Ap,
		Aq,
		Ar,
		As,
		At,
		Au,
		Av,
		Aw,
		Ax,
		Ay,
		Az,
		AA,
		BB,
		CC,
		DD,
		EE,
		FF,
		GG,
		HH,
		II,
		JJ,
		KK,
		LL,
		MM,
		NN,
		OO,
		PP,
		QQ,
		RR,
		SS,
		TT,
		UU,
		VV,
		WW,
		XX,
		YY,
		ZZ
	}

	/// <summary>
	/// Sets HUD visibility for tutorial steps 0..10. Any other indexTur changes nothing. Settings
	/// and rank stay hidden in every step listed.
	/// </summary>
	public void showTutorial()
	{
		
		switch (dataConfig.indexTur)
		{
			case 0:
				uIControl.uiGem.SetActive(false);
				uIControl.uiZigg.SetActive(false);
				uIControl.uiProfitPerSecond.SetActive(false);
				uIControl.uiSeed.SetActive(false);
				uIControl.btnUpgrade.SetActive(false);
				uIControl.btnBox.SetActive(false);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(false);

				uIControl.animNV1.Play("in");
				uIControl.txtTut.text = "Hi Boss! I'm Lora.Let's plant your first crop.";
				break;

			// Step 1 keeps the same hidden set as step 0 and only changes the text.
			case 1:
				uIControl.uiGem.SetActive(false);
				uIControl.uiZigg.SetActive(false);
				uIControl.uiProfitPerSecond.SetActive(false);
				uIControl.uiSeed.SetActive(false);
				uIControl.btnUpgrade.SetActive(false);
				uIControl.btnBox.SetActive(false);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(false);

				uIControl.txtTut.text = "The plant will generate money for you, all you have to do is swipe.";
				break;

			case 2:
				uIControl.uiGem.SetActive(false);
				uIControl.uiZigg.SetActive(false);
				uIControl.uiProfitPerSecond.SetActive(false);
				uIControl.uiSeed.SetActive(false);
				uIControl.btnBox.SetActive(false);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(false);

				// The text object is switched off and on again before the new line is set.
				uIControl.txtTut.gameObject.SetActive(false);
				uIControl.txtTut.gameObject.SetActive(true);
				uIControl.txtTut.text = "Upgrade your crop to intcrease profit, tap or hold to upgrade.";
				uIControl.btnUpgrade.SetActive(true);
				break;

			// Steps 3 and 4 leave btnUpgrade as the previous step set it.
			case 3:
				uIControl.uiGem.SetActive(false);
				uIControl.uiZigg.SetActive(false);
				uIControl.uiProfitPerSecond.SetActive(false);
				uIControl.uiSeed.SetActive(false);
				uIControl.btnBox.SetActive(false);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(false);
				break;

			case 4:
				uIControl.uiGem.SetActive(false);
				uIControl.uiZigg.SetActive(false);
				uIControl.uiProfitPerSecond.SetActive(false);
				uIControl.uiSeed.SetActive(false);
				uIControl.btnBox.SetActive(false);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(false);

				uIControl.animNV1.Play("out");
				break;
			// Step 5 reveals the currencies, box, daily bonus and shop. Steps 6..10 keep the same
			// set but hide the daily bonus again.
			case 5:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(true);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				break;
			case 6:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				break;
			case 7:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				// Writes Profit + 50000 into listGroundData.profit and shows the same figure in
				// both profit labels. Then the coin burst plays.
				listGroundData.profit = Profit + 50000;
				uIControl.ProfitTxt.text = GetTextUnit(Profit + 50000);
				uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 50000);
				StartCoroutine(runInitCoin());
				break;
			case 8:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				break;
			case 9:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				break;

			case 10:
				uIControl.uiGem.SetActive(true);
				uIControl.uiZigg.SetActive(true);
				uIControl.uiProfitPerSecond.SetActive(true);
				uIControl.uiSeed.SetActive(true);
				uIControl.btnBox.SetActive(true);
				uIControl.btndailyBonus.SetActive(false);
				uIControl.btnSetting.SetActive(false);
				uIControl.btnRank.SetActive(false);
				uIControl.btnShopItem.SetActive(true);
				break;
		}
	}
}
