/*
 * Checks that a bat's Destrpol message cracks the floor at once and then every tenth of a second
 * of game time until hpFlor is 0. No time counts while Time.timeScale is 0: after 0.05 s, a paused
 * 0.5 s and 0.06 s, only the second crack is due.
 */
using UnityEngine;
using Xunit;

public class FloorTests : GameTest
{
    [Fact]
    public void BatHitsTheFloorThreeTimesATenthOfASecondApart()
    {
        var floor = Floor(3);
        Make("Bat", typeof(BatDestroyPol)).SendMessage("Destrpol");
        Assert.Equal(2, floor.hpFlor);

        Engine.Run(0.05f);
        Assert.Equal(2, floor.hpFlor);
        Time.timeScale = 0;
        Engine.Run(0.5f);
        Assert.Equal(2, floor.hpFlor);
        Time.timeScale = 1;
        Engine.Run(0.06f);
        Assert.Equal(1, floor.hpFlor);
        Engine.Run(0.1f);
        Assert.Equal(0, floor.hpFlor);
        Assert.Equal("sp0", floor.Sram.sprite.name);
    }
}
