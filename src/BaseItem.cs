/*
 * Unity data asset, creatable from the asset menu, holding an item's per-level arrays, pricing and
 * scaling figures, text and two sprites.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseItem : ScriptableObject
{
    public int idTypeItem;
    public int[] level;
    public int[] valueItem;
    public string txtItem;
    public double basePrice;
    public double scaleValue;
    public double[] startlevelPrice;
    public double[] startlevelValueItem;
    public Sprite sprAva, sprAvax3;

    public enum State
    {
        gold, seed, gem, iap
    }
}
