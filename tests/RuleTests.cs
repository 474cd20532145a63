/*
 * Checks game rules through the GameTest helpers: level 1's object placement, the progress
 * percentage, style cycling and the lose screen's timed Skip button. Each test loads the game
 * scene, and most then start play with a first touch before steering the ball with Bounce.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void ObjectPlacerPlacesTheLevelsCountsWithOneBonusABlock()
    {
        // This is set before Load so the scene is built for level 1, the same entry the test reads
        // from LevelBuildInfos.
        GameController.LevelNumber = 1;
        Load();
        var info = Find<LevelCreator>().LevelBuildInfos[1];
        Assert.Equal(info.StageCount, Tower.StageCount);
        foreach (var stage in Tower.Stages)
        {
            Assert.Equal(info.ObstacleCount, stage.ObstacleLine.Obstacles.Count);
            Assert.All(stage.ObstacleLine.Obstacles, o => Assert.Contains(o.Quality, info.ObstacleQualitys));
            Assert.InRange(stage.CoinsLine.Coins.Count, 0, info.CointCount);
            Assert.InRange(stage.ExtraLine.ExtraPoints.Count, 1, info.ExtraPointCount);
            var angles = stage.CoinsLine.Coins.Select(c => c.transform).Concat(stage.ExtraLine.ExtraPoints.Select(e => e.transform))
                .Select(t => System.MathF.Round(Angle(t) / 36) % 10).ToList();
            Assert.Equal(angles.Count, angles.Distinct().Count());
            // Each coin must sit 7.9 to 10.1 degrees from its slot's centre; for example, 45
            // degrees is 9 degrees from 36.
            Assert.All(stage.CoinsLine.Coins, c => Assert.InRange(System.Math.Abs(Angle(c.transform) - 36 * System.MathF.Round(Angle(c.transform) / 36)), 7.9f, 10.1f));
        }
    }

    [Fact]
    public void ProgressIsThePercentOfBlocksBrokenTruncated()
    {
        Load();
        Play();
        Bounce(Tower.CurrentStage.Blocks[0].transform, 12);
        // Breaking one block gives 4, and clearing the whole first stage gives 33, which the lose
        // screen shows as "33% Complete".
        Assert.Equal(4, Tower.Progress);
        BreakStage();
        Assert.Equal(33, Tower.Progress);
        Assert.Equal("33% Complete", Text("Lose", "Progress"));
    }

    [Fact]
    public void NextStyleCyclesThroughEveryStyle()
    {
        Load();
        var styles = Find<StyleController>();
        foreach (var expected in new[] { 1, 2, 0 })
        {
            styles.SetNextStyle();
            Assert.Equal(expected, StyleController.CurrentStyle);
        }
    }

    [Fact]
    public void LoseScreenOffersReviveAndFadesSkipInAfterTwoSeconds()
    {
        Load();
        Play();
        Die();
        var lose = Screen("Lose").transform;
        var skip = lose.Find("Skip").gameObject;
        Assert.True(lose.Find("RevivePanel").gameObject.activeSelf);
        // Frame counts stand in for time here: after 98 frames Skip is still hidden, and after 100
        // it is shown.
        Frames(98);
        Assert.False(skip.activeSelf);
        Frames(2);
        Assert.True(skip.activeSelf);
        // Just after appearing, Skip is at most half opaque, and 26 frames later it is fully
        // opaque.
        Assert.InRange(skip.GetComponent<UnityEngine.UI.Image>().color.a, 0, 0.5f);
        Frames(26);
        Assert.Equal(1, skip.GetComponent<UnityEngine.UI.Image>().color.a);
    }
}
