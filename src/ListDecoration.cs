/*
 * One decoration of the farm: unlockDecoration is 0 when not owned, 1 owned, 2 in use and 3 for
 * gold members.
 */
using System;

[Serializable]
public class ListDecoration
{
    public string id;
    public string nameDecoration;
    public int index;
    public int priceDecoration;
    public int unlockDecoration;
}
