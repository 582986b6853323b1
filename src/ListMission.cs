/*
 * One mission slot: baseMission is an index into GameManager.baseMission, or 100 while the slot
 * cools down until timeReset, or 101 / 102 while the slot is locked.
 */
using System;

[Serializable]
public class ListMission
{
    public int baseMission;
    public double currentValue;
    public string timeReset = "";
}
