/*
 * Builds one level from its LevelBuildInfo entry. It changes the style, instantiates the stages
 * and then has ObjectPlacer scatter obstacles, coins and extra points over their blocks. The Range
 * attributes bound the values set in the inspector, and ObstacleQualitys decides which obstacle
 * prefabs the level may use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelBuildInfo
{
    [Range(0, 9)] public int Style;
    [Range(1, 10)] public int StageCount = 1;
    [Range(0, 9)] public int CointCount;
    [Range(0, 9)] public int ExtraPointCount;
    [Range(0, 9)] public int ObstacleCount;
    public List<ObstacleQuality> ObstacleQualitys = new List<ObstacleQuality> {default(ObstacleQuality)};
}

public class LevelCreator : MonoBehaviour
{
    public StageMaster Stage;
    public List<Obstacle> Obstacles;
    public Coin Coin;
    public ExtraPoint ExtraPoint;
    public List<LevelBuildInfo> LevelBuildInfos;

    public void Build(int level, Holder holder, StyleController styleController)
    {
        var stageCreator = new StageCreator();
        // level indexes LevelBuildInfos directly, so it must be below the list count or the
        // indexer throws.
        var levelBuildInfo = LevelBuildInfos[level];

        styleController.ChangeStyle();

        stageCreator.CreateStages(Stage, holder, levelBuildInfo.StageCount, styleController.CurrentStyleInfo);
        holder.Init();
        var objectPlacer = new ObjectPlacer(holder, GetObstaclePrefabs(level), Coin, ExtraPoint);
        objectPlacer.SetUpStage(holder, levelBuildInfo.ObstacleCount, levelBuildInfo.CointCount, levelBuildInfo.ExtraPointCount);
        holder.InitStages();
    }

    private List<Obstacle> GetObstaclePrefabs(int level)
    {
        var list = new List<Obstacle>();

        foreach (var obstacle in Obstacles)
        {
            // The break stops a prefab from being added twice when its quality appears more than
            // once in the list.
            foreach (var quality in LevelBuildInfos[level].ObstacleQualitys)
            {
                if (obstacle.Quality == quality)
                {
                    list.Add(obstacle);
                    break;
                }
            }
        }

        return list;
    }
}
