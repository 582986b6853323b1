/*
 * A milestone reward of a plot's upgrade levels: its kind and the value it gives.
 */
using System;

[Serializable]
public class BaseLevel
{
    public int type;
    public float value;
}
