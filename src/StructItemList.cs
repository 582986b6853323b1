/*
 * One research offer of the shop (gold or seed): its item type, the plot or level it is for, its
 * price and value. Lists of offers sort by price, so the first is the cheapest.
 */
using System;

[Serializable]
public class StructItemList : IComparable<StructItemList>
{
    public int idItem;
    public int index;
    public BaseItem.State state;
    public double price;
    public double value;

    public int CompareTo(StructItemList other)
    {
        return price.CompareTo(other.price);
    }
}
