/*
 * The price of an upgrade and the number of levels it buys.
 */
using System;

[Serializable]
public class ReturnGetPriceUpgrade
{
    public double price;
    public int level;
}
