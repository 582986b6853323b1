/*
 * Fills the top-purchase row on each enable. The flag comes from the saved country code. The name,
 * cash and rank all come from the last entry of listTopIAP, with the same badge rules as the
 * player's ranking row.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;


public class ThanhUserTop : MonoBehaviour
{
    public Text txtSTT, txtNamePlayer, txtcash;
    public Image tmgAva, flag, imgSTT, khungAva;

    public Sprite[] sprSTT, sprkhungAva;

    public SpriteAtlas sprAtlas;
    void OnEnable()
    {
        // Writes the saved country code to the console before it is used.
        Debug.Log(PlayerPrefs.GetString("country").ToLower());
        if (PlayerPrefs.GetString("country").ToLower() == string.Empty)
        {
            flag.sprite = sprAtlas.GetSprite("no-flag");
        }
        else
        {
            flag.sprite = sprAtlas.GetSprite(PlayerPrefs.GetString("country").ToLower());
        }
        txtNamePlayer.text = GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].user_name;
        txtcash.text = GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].cash;
        // Ranks above 3 are shown as text with the fourth frame. Ranks 1–3 pick the badge and
        // frame sprites at rank - 1, for example rank 1 picks index 0.
        if (int.Parse(GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].index) > 3)
        {
            imgSTT.gameObject.SetActive(false);
            txtSTT.gameObject.SetActive(true);
            txtSTT.text = GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].index;
            khungAva.sprite = sprkhungAva[3];
        }
        else
        {
            imgSTT.gameObject.SetActive(true);
            txtSTT.gameObject.SetActive(false);
            imgSTT.sprite = sprSTT[int.Parse(GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].index) - 1];
            khungAva.sprite = sprkhungAva[int.Parse(GameManager.Instance.dataConfig.listTopIAP[GameManager.Instance.dataConfig.listTopIAP.Length - 1].index) - 1];

        }
    }
}
