/*
 * Samples Part01's flashing colour in 01_QuanYi's guided take-apart, checks that it stays between
 * clear and cyan and reaches both ends, and checks that a click stops it at clear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlashingTests
{
    [Fact]
    public void FlashingPartMovesBetweenItsTwoColoursUntilTurnedOff()
    {
        Play.Scene("01_QuanYi");
        Play.Do("button ManualChaiBtn");
        HighlightableObject part = Play.Obj("Part01").GetComponent<HighlightableObject>();
        List<Color> colours = new List<Color>();
        for (int i = 0; i < 45; i++)
        {
            Play.Do("wait 0.034");
            colours.Add(part.currentColor);
        }
        // Color.clear to Color.cyan at 0.8 flashes a second: 1.5 s sees both ends.
        Assert.All(colours, c => Assert.True(c.r == 0 && c.g == c.b && c.b == c.a && c.a >= 0 && c.a <= 1));
        // Coming within 0.05 of alpha 0 and of alpha 1 counts as reaching an end, as the samples
        // need not land on a peak.
        Assert.True(colours.Min(c => c.a) < 0.05f && colours.Max(c => c.a) > 0.95f);

        Play.Do("click Part01", "wait 0.5");
        Assert.False(part.flashing);
        Assert.Equal(Color.clear, part.currentColor);
    }
}
