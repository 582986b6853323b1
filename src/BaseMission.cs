/*
 * Asset-menu data for one mission: sprite, count, description, gem and exp values.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseMission : ScriptableObject
{
    public int id;
    public Sprite spr;
    public double Count;
    public string TxtDes;
    public int gem;
    public int exp;
}
