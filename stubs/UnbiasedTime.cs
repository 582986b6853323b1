// Stand-in for the UnbiasedTime plug-in (a clock the player cannot set forward): not the plug-in. It reads the
// engine's clock, which the host's frame loop moves forward.
using System;
using UnityEngine;

public class UnbiasedTime
{
    static readonly UnbiasedTime instance = new UnbiasedTime();
    public static UnbiasedTime Instance => instance;
    public DateTime Now() => Engine.Clock;
}
