/*
 * Holds one normal leaderboard row's texts, images, rank sprites and flag atlas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class ThanhRankNor : MonoBehaviour {
	public Text txtSTT,txtNamePlayer,txtlevel,txtcash,txtcrop;
	public Image tmgAva,flag,imgSTT,khungAva;
	public Sprite[] sprSTT,sprKhungAva;
	public SpriteAtlas sprAtlas;
}
