/*
 * Builds and switches between two leaderboards read from GameManager.Instance.dataConfig: a normal
 * list from listTopUser and an IAP list from listTopIAP, each drawn as rows made from a prefab
 * under its own scroll content. Enabling the panel resets it to the normal tab and rebuilds the
 * normal rows. The IAP rows are rebuilt only on the first OpenRank call after each enable, tracked
 * by firstActive. networkLoading hides both lists while data loads, LoadingDone reveals them on
 * the normal tab, and networkError swaps in the error panel. Each row's avatar is filled later by
 * a DisplayAva coroutine running on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class ControlPanelRank : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other scripts, such as checkTimeLoading, can reach the panel without a
	/// reference.
	/// </summary>
	public static ControlPanelRank Instance;
	public GameObject rankNormal, rankIAP,PanelNetWork,PanelNetWorkError,Loading;
	public GameObject btnTopStoner,btnTopIAP,thanhUser,thanhRankNormal,thanhRankIAP,txtNormal,txtIAP;
	public ThanhRankTop PrefabsThanhIAP;
	public ThanhRankNor PrefabsThanhNormal;
	public RectTransform contentIAP, contentNormal;
	/// <summary>
	/// True until OpenRank has built the IAP rows since the last enable; OnEnable sets it again so
	/// the next IAP tab opening rebuilds from current data.
	/// </summary>
	public bool firstActive;
	public Toggle clickNormal,clickIAP;
	void Awake(){
		Instance = this;
	}
	/// <summary>
	/// Runs on every activation, so the normal tab always shows rows rebuilt from the current
	/// listTopUser.
	/// </summary>
	void OnEnable(){
		firstActive = true;
		clickNormal.isOn = true;
		clickIAP.isOn = false;
		// Destroy takes effect at the end of the frame, so childCount stays the same during this
		// loop and every old row is removed.
		if (contentNormal.childCount > 0) {
			for (int i = 0; i < contentNormal.childCount; i++) {
				Destroy (contentNormal.GetChild (i).gameObject);
			}
		}
		InitThanhNormal ();
	}
	/// <summary>
	/// Shows the normal list, its header bar and its label, and hides the IAP ones; the IAP rows
	/// are kept and not rebuilt here.
	/// </summary>
	public void OpenRankNormal(){
		txtNormal.SetActive(true);
		txtIAP.SetActive(false);
		rankIAP.SetActive (false);
		rankNormal.SetActive (true);
		thanhRankNormal.SetActive (true);
		thanhRankIAP.SetActive (false);
	}
	public void OpenRank(){
		txtNormal.SetActive(false);
		txtIAP.SetActive(true);
		rankIAP.SetActive (true);
		rankNormal.SetActive (false);
		thanhRankNormal.SetActive (false);
		thanhRankIAP.SetActive (true);
		// Only the first opening after an enable clears and rebuilds the IAP rows; later switches
		// back to this tab reuse the existing rows.
		if (firstActive) {
			if (contentIAP.childCount > 0) {
				for (int i = 0; i < contentIAP.childCount; i++) {
					Destroy (contentIAP.GetChild (i).gameObject);
				}
			}
			InitThanhIAP();
		}
		firstActive = false;
	}
	/// <summary>
	/// Leaves only the error panel visible in place of the network panel.
	/// </summary>
	public void networkError(){
		PanelNetWork.SetActive(false);
		PanelNetWorkError.SetActive(true);
	}
	/// <summary>
	/// Hides the tab buttons, the user bar and both lists so that only the loading indicator shows
	/// until LoadingDone or networkError is called.
	/// </summary>
	public void networkLoading(){
		PanelNetWork.SetActive(true);
		PanelNetWorkError.SetActive(false);
		Loading.SetActive(true);
		btnTopIAP.SetActive(false);
		btnTopStoner.SetActive(false);
		thanhUser.SetActive(false);
		rankIAP.SetActive(false);
		rankNormal.SetActive(false);
		thanhRankIAP.SetActive(false);
		thanhRankNormal.SetActive(false);
	}
	/// <summary>
	/// Restores what networkLoading hid and lands on the normal tab through OpenRankNormal, which
	/// also turns off the IAP list and bar.
	/// </summary>
	public void LoadingDone(){
		Loading.SetActive(false);
		btnTopIAP.SetActive(true);
		btnTopStoner.SetActive(true);
		thanhUser.SetActive(true);
		thanhRankNormal.SetActive(true);
		OpenRankNormal();
	}
	/// <summary>
	/// Makes one ThanhRankNor row per shown entry, filling its flag, level, cash, crop, rank badge,
	/// frame and name, then sizes the content so the scroll view covers every row.
	/// </summary>
	void InitThanhNormal(){
		if (GameManager.Instance.dataConfig.listTopUser.Length <= 30) {
			// The loop runs Length-1 times: with 10 entries, rows are made for entries 0 to 8.
			for (int i = 0; i < GameManager.Instance.dataConfig.listTopUser.Length-1; i++) {
				ThanhRankNor thanh = Instantiate (PrefabsThanhNormal, this.transform.position, this.transform.rotation);
				// An empty country shows the "xflag" sprite; any other value is lowercased and
				// used as a sprite name in the row's atlas.
				if(GameManager.Instance.dataConfig.listTopUser[i].country.ToLower() == string.Empty){
					thanh.flag.sprite = thanh.sprAtlas.GetSprite("xflag");
				}
				else {
					thanh.flag.sprite = thanh.sprAtlas.GetSprite(GameManager.Instance.dataConfig.listTopUser[i].country.ToLower());
				}
				thanh.txtlevel.text = GameManager.Instance.dataConfig.listTopUser[i].level;
				thanh.txtcash.text = GameManager.Instance.dataConfig.listTopUser[i].cash;
				thanh.txtcrop.text = GameManager.Instance.dataConfig.listTopUser[i].tree;
				// index is parsed as an integer, and int.Parse throws on text that is not a
				// number. Ranks 1 to 3 get a badge image and frame from sprSTT and sprKhungAva at
				// index-1 (rank 2 uses element 1); higher ranks show the number as text with frame
				// element 3.
				if (int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) > 3) {
					thanh.imgSTT.gameObject.SetActive(false);
					thanh.txtSTT.gameObject.SetActive(true);
					thanh.txtSTT.text = GameManager.Instance.dataConfig.listTopUser[i].index;
					thanh.khungAva.sprite = thanh.sprKhungAva[3];
				} else {
					thanh.imgSTT.gameObject.SetActive(true);
					thanh.txtSTT.gameObject.SetActive(false);
					thanh.imgSTT.sprite = thanh.sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) - 1];
					thanh.khungAva.sprite = thanh.sprKhungAva[int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) - 1];
				}
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopUser[i].user_name;
				// The avatar downloads asynchronously, so the row appears first and its picture is
				// replaced once the download completes.
				StartCoroutine(DisplayAva(GameManager.Instance.dataConfig.listTopUser[i].facebook_id,thanh.tmgAva));
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopUser[i].user_name;
				// SetParent keeps the world transform by default, which can change the local
				// scale, so it is reset to one afterwards.
				thanh.transform.SetParent (contentNormal.transform);
				thanh.transform.localScale = Vector3.one;
			}
			// Each row is allotted 120 units: 10 entries give 9 rows and a height of 1080.
			contentNormal.sizeDelta = new Vector2 (0, 120 * (GameManager.Instance.dataConfig.listTopUser.Length-1));
		} else {
			// Above 30 entries only the first 30 are shown.
			for (int i = 0; i < 30; i++) {
				ThanhRankNor thanh = Instantiate (PrefabsThanhNormal, this.transform.position, this.transform.rotation);
				if(GameManager.Instance.dataConfig.listTopUser[i].country == string.Empty){
					thanh.flag.sprite = thanh.sprAtlas.GetSprite("xflag");
				}
				else {
					thanh.flag.sprite = thanh.sprAtlas.GetSprite(GameManager.Instance.dataConfig.listTopUser[i].country.ToLower());
				}
				thanh.txtlevel.text = GameManager.Instance.dataConfig.listTopUser[i].level;
				thanh.txtcash.text = GameManager.Instance.dataConfig.listTopUser[i].cash;
				thanh.txtcrop.text = GameManager.Instance.dataConfig.listTopUser[i].tree;
				if (int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) > 3) {
					thanh.imgSTT.gameObject.SetActive(false);
					thanh.txtSTT.gameObject.SetActive(true);
					thanh.txtSTT.text = GameManager.Instance.dataConfig.listTopUser[i].index;
					thanh.khungAva.sprite = thanh.sprKhungAva[3];
				} else {
					thanh.imgSTT.gameObject.SetActive(true);
					thanh.txtSTT.gameObject.SetActive(false);
					thanh.imgSTT.sprite = thanh.sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) - 1];
					thanh.khungAva.sprite = thanh.sprKhungAva[int.Parse(GameManager.Instance.dataConfig.listTopUser[i].index) - 1];
				}
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopUser[i].user_name;
				StartCoroutine(DisplayAva(GameManager.Instance.dataConfig.listTopUser[i].facebook_id,thanh.tmgAva));
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopUser[i].user_name;
				thanh.transform.SetParent (contentNormal.transform);
				thanh.transform.localScale = Vector3.one;
			}
			// 3600 is 30 rows at 120 units each.
			contentNormal.sizeDelta = new Vector2 (0, 3600);
		}
	}
	/// <summary>
	/// Follows the same steps as InitThanhNormal, but IAP rows show only cash besides the name and
	/// rank, and each row is 130 units tall.
	/// </summary>
	void InitThanhIAP(){
		if (GameManager.Instance.dataConfig.listTopIAP.Length <= 30) {
			for (int i = 0; i < GameManager.Instance.dataConfig.listTopIAP.Length-1; i++) {
				ThanhRankTop thanh = Instantiate (PrefabsThanhIAP, this.transform.position, this.transform.rotation);
				if(GameManager.Instance.dataConfig.listTopIAP[i].country == string.Empty){
					thanh.flag.sprite = thanh.sprAtlas.GetSprite("xflag");
				}
				else {
					thanh.flag.sprite = thanh.sprAtlas.GetSprite(GameManager.Instance.dataConfig.listTopIAP[i].country.ToLower());
				}
				thanh.txtcash.text = GameManager.Instance.dataConfig.listTopIAP[i].cash;
				if (int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) > 3) {
					thanh.imgSTT.gameObject.SetActive(false);
					thanh.txtSTT.gameObject.SetActive(true);
					thanh.txtSTT.text = GameManager.Instance.dataConfig.listTopIAP[i].index;
					thanh.khungAva.sprite = thanh.sprKhungAva[3];
				} else {
					thanh.imgSTT.gameObject.SetActive(true);
					thanh.txtSTT.gameObject.SetActive(false);
					thanh.imgSTT.sprite = thanh.sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) - 1];
					thanh.khungAva.sprite = thanh.sprKhungAva[int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) - 1];
				}
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopIAP[i].user_name;
				StartCoroutine(DisplayAva(GameManager.Instance.dataConfig.listTopIAP[i].facebook_id,thanh.tmgAva));
				thanh.transform.SetParent (contentIAP.transform);
				thanh.transform.localScale = Vector3.one;
			}
			// For example, 10 entries give 9 rows at 130 units each, a height of 1170.
			contentIAP.sizeDelta = new Vector2 (0, 130 * (GameManager.Instance.dataConfig.listTopIAP.Length-1));
		} else {
			for (int i = 0; i < 30; i++) {
				ThanhRankTop thanh = Instantiate (PrefabsThanhIAP, this.transform.position, this.transform.rotation);
				if(GameManager.Instance.dataConfig.listTopIAP[i].country == string.Empty){
					thanh.flag.sprite = thanh.sprAtlas.GetSprite("xflag");
				}
				else {
					thanh.flag.sprite = thanh.sprAtlas.GetSprite(GameManager.Instance.dataConfig.listTopIAP[i].country.ToLower());
				}
				thanh.txtcash.text = GameManager.Instance.dataConfig.listTopIAP[i].cash;
				if (int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) > 3) {
					thanh.imgSTT.gameObject.SetActive(false);
					thanh.txtSTT.gameObject.SetActive(true);
					thanh.txtSTT.text = GameManager.Instance.dataConfig.listTopIAP[i].index;
					thanh.khungAva.sprite = thanh.sprKhungAva[3];
				} else {
					thanh.imgSTT.gameObject.SetActive(true);
					thanh.txtSTT.gameObject.SetActive(false);
					thanh.imgSTT.sprite = thanh.sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) - 1];
					thanh.khungAva.sprite = thanh.sprKhungAva[int.Parse(GameManager.Instance.dataConfig.listTopIAP[i].index) - 1];
				}
				thanh.txtNamePlayer.text = GameManager.Instance.dataConfig.listTopIAP[i].user_name;
				StartCoroutine(DisplayAva(GameManager.Instance.dataConfig.listTopIAP[i].facebook_id,thanh.tmgAva));
				thanh.transform.SetParent (contentIAP.transform);
				thanh.transform.localScale = Vector3.one;
			}
			// 3900 is 30 rows at 130 units each.
			contentIAP.sizeDelta = new Vector2 (0, 3900);
		}
	}
	/// <summary>
	/// Requests the Facebook Graph profile picture for face_id at 64 by 64, waits for the WWW
	/// download, then wraps the whole texture in a sprite with its pivot at the lower-left corner.
	/// </summary>
	IEnumerator DisplayAva(string face_id,Image img){
		string url = "https://graph.facebook.com/"+face_id+"/picture?type=large&redirect=true&width=64&height=64";
		WWW www = new WWW (url);
		yield return www;
		// The row can be destroyed while the download is pending, for example when OnEnable clears
		// the list, and Unity's null check then skips the assignment.
		if (img != null) {
			img.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), Vector2.zero);
		}
	}
}
