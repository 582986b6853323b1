/*
 * Shared UI strings, such as a seconds suffix, a colon and a market-opening label.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public const string s = " s";
    public const string haicham = ":";
    public const string thanks = "Thank you";
    public const string chamthan = "!";
    public const string openMarket = "Open Market After : ";
}
