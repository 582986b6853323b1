/*
 * Asset-menu data container holding an editable list of BaseLevel entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class BaseLevelList : ScriptableObject
{
    public List<BaseLevel> baseLevels;
}
