/*
 * Checks GetTextUnit's abbreviations from plain digits through K, M and B up to the aa unit.
 */
using UnityEngine;
using Xunit;

public class TextUnitTests
{
    [Fact]
    public void GetTextUnitNamesEachMagnitude()
    {
        // Engine.Loading is held true only while the component is added, and it is cleared before
        // formatting.
        Engine.Loading = true;
        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Loading = false;
        Assert.Equal("999", gm.GetTextUnit(999));
        Assert.Equal("1.5K", gm.GetTextUnit(1500));
        Assert.Equal("12.35M", gm.GetTextUnit(12345678));
        Assert.Equal("123.5B", gm.GetTextUnit(123.46e9));
        Assert.Equal("1aa", gm.GetTextUnit(1e15));
    }
}
