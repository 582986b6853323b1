/*
 * Asset that holds one decoration's name, id, index, price and unlock value.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseDecoration : ScriptableObject
{
    public string nameDecoration;
    public string id;

    public int index;
    public int priceDecoration;
    public int unlockDecoration;
}
