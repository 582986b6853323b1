/*
 * The collection state of one crop: how far it is unlocked (IndexProduct) and the pieces of its
 * card that the player has found, by tier.
 */
using System;

[Serializable]
public class DataZiggProduct
{
    public string idProduct;
    public int index;
    public int[] normal = new int[4];
    public int[] Cu = new int[4];
    public int[] silver = new int[9];
    public int[] gold = new int[9];
    public int[] blue = new int[16];
    public int[] blue1 = new int[16];
}
