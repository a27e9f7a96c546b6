using System;
using Xunit;

/// <summary>
/// Job 4: lives, and the rules of LifeManager.
/// </summary>
public class LifeTest : GameTest
{
    [Fact]
    public void UnclearedFloorAndRetryEachCostALifeThatComesBackAfter300Seconds()
    {
        // First run: floor 1 left for the menu without a clear.
        Boot();
        Play("press Start", "wait 2", "press HelpClose", "press ReturnTop", "press ReturnYes", "wait 2");
        Assert.Equal("6", TextOf("Life"));
        Play("press Start", "press ConfirmYes", "wait 7");
        Assert.Equal("5/6", TextOf("Life"));
        Play("press Retry", "press RetryYes", "wait 1");
        Assert.Equal("4/6", TextOf("Life"));
        Play("wait 300");
        Assert.Equal("5/6", TextOf("Life"));
        Boot();
        Assert.Equal(5, Life.Life);
    }

    [Fact]
    public void OneLifeComesBackEvery300SecondsUpToTheMax()
    {
        Boot();
        Life.SubLife();
        Life.SubLife();
        Life.SubLife();
        Assert.Equal(3, Life.Life);
        Assert.Equal(300, Life.LifeRestSec);
        Play("wait 290");
        Assert.Equal(3, Life.Life);
        Assert.Equal(10, Life.LifeRestSec);
        // The count goes on from where the last life came back.
        Play("wait 20");
        Assert.Equal(4, Life.Life);
        Assert.Equal(290, Life.LifeRestSec);
        // A life lost below the max does not restart the count.
        Life.SubLife();
        Assert.Equal(290, Life.LifeRestSec);
        Play("wait 900");
        Assert.Equal(6, Life.Life);
        Assert.Equal(0, Life.LifeRestSec);
    }

    [Fact]
    public void TimeWhileClosedCountsAtTheNextStart()
    {
        Boot();
        Life.SubLife();
        Life.SubLife();
        Life.SubLife();
        Save.Game.TimeStampLife -= TimeSpan.FromSeconds(610).Ticks;
        Save.Save();
        Boot();
        Assert.Equal(5, Life.Life);
        Assert.Equal(290, Life.LifeRestSec);
    }

    [Fact]
    public void OnlyAnUnclearedFloorCostsALifeAndLivesStopAtZero()
    {
        Boot();
        Life.StartStage();
        Assert.Equal(6, Life.Life);
        Life.StartStage();
        Assert.Equal(5, Life.Life);
        // A clear lifts the penalty.
        Save.Game.Penalty = false;
        Life.StartStage();
        Assert.Equal(5, Life.Life);
        for (int i = 0; i < 7; i++)
        {
            Life.SubLife();
        }
        Life.StartStage();
        Assert.Equal(0, Life.Life);
    }
}
