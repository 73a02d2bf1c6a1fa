using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void HealthDropsAHitInTheCooldownAndCountsADeathAtZero()
    {
        EnterRoadSide();
        var hp = Get<health>("player");
        hp.takeDmg(5f);
        hp.takeDmg(5f);
        Assert.Equal(95f, hp.healthF);
        Host.Wait(0.55f);
        hp.takeDmg(5f);
        Assert.Equal(90f, hp.healthF);
        Host.Wait(0.55f);
        hp.healthF = 5f;
        hp.takeDmg(5f);
        Host.Frames(1);
        Assert.Equal(1, hp.deaths);
        Assert.Equal(100f, hp.healthF);
    }
}
