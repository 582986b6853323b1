/*
 * Asset-menu definition of one product; ChoseProductControl compares indexGround with a ground
 * index to select products, and passes idProduct as the key to GameManager.GetDataZigg.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseProduct : ScriptableObject
{

    public string idProduct;
    public string nameProduct;

    public int indexGround;
    public int qualityItem;
    public int[] levelDecreaseCoolDown;
    public float firstTimeCoolDown;

    public GameObject fxUpgrade;
    public GameObject Obj;
    public Sprite defaultGroundSpr;
    public Sprite iconGroundSpr;
    public Sprite GroundSpr;

    public double baseValue1;
    public double[] baseValue2;
    public double[] baseProfit;
    public int indexCollect;
}
