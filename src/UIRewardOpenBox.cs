/*
 * Fills and shows the reveal panel for a piece won from a box. Change sets the box image, the new
 * or duplicate banner, and the product card. It crops the product's ground texture down to this
 * piece's cell through the shared material and tints the background by tier. Change also stores a
 * sound index that ActiveProduct later uses, so Change must run before ActiveProduct.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class UIRewardOpenBox : MonoBehaviour
{
    public ItemChoseProduct itemChoseProduct;
    public GameObject newPiece;
    public GameObject duplicatePiece;
    public Material material;
    public Image bg;
    public ParticleSystem par;
    public Image imgBox;
    /// <summary>
    /// Tier sound index from the last Change call, between 0 and 4. ActiveProduct reads it.
    /// </summary>
    int indexAudio;
    /// <summary>
    /// Index is the piece's cell in the product picture, counted row by row within a grid whose
    /// size depends on the tier.
    /// </summary>
    public void Change(DataZiggProduct d, int index, bool isUpgrade, bool isDuplicate, int indexBox)
    {
        GameManager.Instance.audioControl.openPiceSource.Play();
        gameObject.SetActive(true);
        imgBox.sprite = GameManager.Instance.uIControl.boxSpr[indexBox];
        itemChoseProduct.Init(d);
        // Exactly one of the two banners stays visible. Each SetActive call is guarded so it only
        // runs when the state actually changes.
        if (isDuplicate)
        {
            if (newPiece.activeSelf)
            {
                newPiece.SetActive(false);
            }

            if (!duplicatePiece.activeSelf)
            {
                duplicatePiece.SetActive(true);
            }
        }
        else
        {
            if (!newPiece.activeSelf)
            {
                newPiece.SetActive(true);
            }

            if (duplicatePiece.activeSelf)
            {
                duplicatePiece.SetActive(false);
            }
        }

        // The material is a shared asset, so this texture and the offset and scale below change
        // every renderer that uses it.
        material.SetTexture("_MainTex", GameManager.Instance.GetBaseProduct(d.idProduct).defaultGroundSpr.texture);

        // When isUpgrade is set, d.index is one tier ahead, so the switch subtracts 1 to pick the
        // tier the piece came from.
        if (isUpgrade)
        {
            GameManager.Instance.CountProductUnlock++;
        }

        switch (!isUpgrade ? d.index : (d.index - 1))
        {
            case 0:
                indexAudio = 0;
                // Two-by-two grid. The integer division runs before the float multiply, so index 3
                // gives an offset of (0.5, 0.5), the top-right quarter in UV space.
                material.SetTextureOffset("_MainTex", new Vector2((index % 2) * 1.0f / 2, (index / 2) * 1.0f / 2));
                material.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                bg.color = GameManager.Instance.frameColor[0];
                break;
            case 1:
                indexAudio = 1;
                material.SetTextureOffset("_MainTex", new Vector2((index % 2) * 1.0f / 2, (index / 2) * 1.0f / 2));
                material.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                bg.color = GameManager.Instance.frameColor[1];
                break;
            case 2:
                indexAudio = 2;
                // Three-by-three grid. Index 5 gives an x offset of 2/3 and a y offset of 1/3,
                // with each cell one third wide.
                material.SetTextureOffset("_MainTex", new Vector2((index % 3) * 1.0f / 3, (index / 3) * 1.0f / 3));
                material.SetTextureScale("_MainTex", new Vector2(1.0f / 3, 1.0f / 3));
                bg.color = GameManager.Instance.frameColor[2];
                break;
            case 3:
                indexAudio = 3;
                material.SetTextureOffset("_MainTex", new Vector2((index % 3) * 1.0f / 3, (index / 3) * 1.0f / 3));
                material.SetTextureScale("_MainTex", new Vector2(1.0f / 3, 1.0f / 3));
                bg.color = GameManager.Instance.frameColor[3];
                break;
            case 4:
                indexAudio = 4;
                material.SetTextureOffset("_MainTex", new Vector2((index % 4) * 1.0f / 4, (index / 4) * 1.0f / 4));
                material.SetTextureScale("_MainTex", new Vector2(1.0f / 4, 1.0f / 4));
                bg.color = GameManager.Instance.frameColor[4];
                break;
            // Tiers above 4 reuse the four-by-four grid and the tier-4 sound. Odd tiers, such as
            // 5, take frameColor[5], and even tiers, such as 6, take frameColor[4].
            default:
                indexAudio = 4;
                material.SetTextureOffset("_MainTex", new Vector2((index % 4) * 1.0f / 4, (index / 4) * 1.0f / 4));
                material.SetTextureScale("_MainTex", new Vector2(1.0f / 4, 1.0f / 4));
                if ((!isUpgrade ? d.index : (d.index - 1)) % 2 == 1)
                {
                    bg.color = GameManager.Instance.frameColor[5];
                }
                else
                {
                    bg.color = GameManager.Instance.frameColor[4];
                }
                break;
        }
    }

    /// <summary>
    /// Stops the reveal particles and plays the tier sound stored by the last Change.
    /// </summary>
    public void ActiveProduct()
    {
        par.Stop();
        GameManager.Instance.audioControl.OpenPiece(indexAudio);
    }

    public void Close()
    {
        GameManager.Instance.audioControl.OpenButtonBack();
        gameObject.SetActive(false);
    }
}
