/*
 * Fills the local player's ranking row each time it is enabled. It sets the flag from the saved
 * country code, the level and crop count from dataConfig, and the cash and rank badge from the
 * last entry of listTopUser. It then downloads the avatar from the Facebook Graph picture URL in a
 * coroutine and takes the name from Fbcontrol after CheckLogin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Facebook.Unity;

public class ThanhUserNor : MonoBehaviour
{
    public Text txtSTT, txtNamePlayer, txtlevel, txtcash, txtcrop;
    public Image tmgAva, flag, imgSTT, khungAva;

    public Sprite[] sprSTT, sprkhungAva;

    public SpriteAtlas sprAtlas;

    void OnEnable()
    {
        // An empty saved country falls back to the "no-flag" sprite. Otherwise the atlas sprite
        // named by the lower-cased code is used.
        if (PlayerPrefs.GetString("country").ToLower() == string.Empty)
        {
            flag.sprite = sprAtlas.GetSprite("no-flag");
        }
        else
        {
            flag.sprite = sprAtlas.GetSprite(PlayerPrefs.GetString("country").ToLower());
        }
        txtlevel.text = GameManager.Instance.dataConfig.level.ToString();
        // The last element of listTopUser is read as the player's own entry, so the array must not
        // be empty.
        txtcash.text = GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].cash;
        txtcrop.text = GameManager.Instance.dataConfig.plant_unlock.ToString();


        // The rank is stored as text and parsed, and a non-numeric value makes int.Parse throw.
        // Ranks above 3 show the number with frame sprkhungAva[3]. Ranks 1–3 use the sprite at
        // rank - 1, so rank 2 uses sprSTT[1] and sprkhungAva[1].
        if (int.Parse(GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].index) > 3)
        {
            imgSTT.gameObject.SetActive(false);
            txtSTT.gameObject.SetActive(true);
            txtSTT.text = GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].index;
            khungAva.sprite = sprkhungAva[3];
        }
        else
        {
            imgSTT.gameObject.SetActive(true);
            txtSTT.gameObject.SetActive(false);
            imgSTT.sprite = sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].index) - 1];
            khungAva.sprite = sprkhungAva[int.Parse(GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].index) - 1];
        }

        // The avatar arrives asynchronously, after the name and rank are already shown.
        // StartCoroutine works here because OnEnable runs only on an active object.
        StartCoroutine(DisplayAva(GameManager.Instance.dataConfig.listTopUser[GameManager.Instance.dataConfig.listTopUser.Length - 1].facebook_id, tmgAva));
        Fbcontrol.Instance.CheckLogin();
        txtNamePlayer.text = Fbcontrol.Instance.DisplayUserName;
    }
    IEnumerator DisplayAva(string face_id, Image img)
    {
        string url = "https://graph.facebook.com/" + face_id + "/picture?type=large&redirect=true&width=64&height=64";
        // Start a download of the given URL
        WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;

        // Unity's overloaded == reports a destroyed Image as null, so a row destroyed during the
        // download is skipped.
        if (img != null)
        {
            // The sprite covers the whole downloaded texture with its pivot at the bottom-left
            // corner.
            img.sprite = Sprite.Create(www.texture, new Rect(0.0f, 0.0f, www.texture.width, www.texture.height), new Vector2(0, 0));
        }
    }
}
