/*
 * Only holds inspector references for one ranking row's texts, images, sprites and atlas, and has
 * no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class ThanhRankTop : MonoBehaviour
{
    public Text txtSTT, txtNamePlayer, txtcash;
    public Image tmgAva, flag, imgSTT, khungAva;

    public Sprite[] sprSTT, sprKhungAva;

    public SpriteAtlas sprAtlas;
}
