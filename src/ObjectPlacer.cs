/*
 * Scatters obstacles, coins and extra points over every stage in a holder. For each stage the
 * blocks are copied into a free pool. Obstacles move blocks from that pool into an occupied list,
 * and bonuses then take either a free block or one that already holds an obstacle. Each object is
 * parented to the stage's matching line, turned to its block's rotation and subscribed to that
 * block.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObjectPlacer
{
    private List<Block> _blocks;
    private List<Block> _obstacleOccupied;
    private List<Obstacle> _obstacles;
    private Coin _coin;
    private ExtraPoint _extraPoint;
    private StageMaster _stage;
    private Holder _holder;

    public ObjectPlacer(Holder holder, List<Obstacle> obstacles = null, Coin coin = null, ExtraPoint extraPoint = null)
    {
        _holder = holder;
        _obstacles = obstacles;
        _coin = coin;
        _extraPoint = extraPoint;
    }

    /// <summary>
    /// The holder passed here supplies the stages. Each count applies to every stage separately,
    /// and a zero count skips that kind of object.
    /// </summary>
    public void SetUpStage(Holder holder, int obstacleCount = 0, int coinCount = 0, int extraPointCount = 0)
    {
        foreach (var stage in holder.Stages)
        {
            _stage = stage;
            _obstacleOccupied = new List<Block>();
            _blocks = new List<Block>();

            foreach (var block in _stage.Blocks)
            {
                _blocks.Add(block);
            }
            AddObstacles(obstacleCount);
            AddCoins(coinCount);
            AddExtraPoint(extraPointCount);
        }
    }

    private Block PopRandomBlock()
    {
        // The integer Random.Range excludes its upper bound, so the index is valid while blocks
        // remain. An empty pool throws, so obstacleCount must not exceed a stage's block count.
        int index = Random.Range(0, _blocks.Count);
        var block = _blocks[index];
        _obstacleOccupied.Add(block);
        _blocks.RemoveAt(index);

        return block;
    }
    private Block PopRandomBlockForBonus()
    {
        float random = Random.Range(0f, 100f);
        // A roll of 50 or more takes a free block, and a lower roll reuses an obstacle block. When
        // no obstacle blocks exist the free pool is used anyway, and when the free pool is empty
        // an obstacle block is used.
        if ((random >= 50 && _blocks.Count > 0) || _obstacleOccupied.Count == 0)
        {
            int index = Random.Range(0, _blocks.Count);
            var block = _blocks[index];
            _blocks.RemoveAt(index);
            return block;
        }
        else
        {
            int index = Random.Range(0, _obstacleOccupied.Count);
            var block = _obstacleOccupied[index];
            _obstacleOccupied.RemoveAt(index);
            return block;
        }

    }

    private void AddObstacles(int obstacleCount)
    {
        if (obstacleCount == 0 || _obstacles == null)
            return;

        for (int i = 0; i < obstacleCount; i++)
        {
            var block = PopRandomBlock();
            int obstacleType = Random.Range(0, _obstacles.Count);
            var obstacle = Object.Instantiate(_obstacles[obstacleType]);
            obstacle.transform.SetParent(_stage.ObstacleLine.transform);
            obstacle.transform.localPosition = Vector3.zero;
            obstacle.transform.localScale = Vector3.one;
            obstacle.transform.localRotation = block.transform.localRotation;
            obstacle.SubscribeBlock(block);
        }
    }

    private float RandomOffset()
    {
        float random = Random.Range(0f, 100f);
        // Range(8, 11) yields 8, 9 or 10 degrees. The sign is positive on a roll of 50 or more
        // while free blocks remain, and negative otherwise.
        int offset = Random.Range(8, 11);

        if (random >= 50 && _blocks.Count > 0)
        {
            return offset;
        }
        return -offset;
    }

    private void AddCoins(int coinCount)
    {
        if (coinCount == 0 || _coin == null)
            return;

        // start is 0 or 1, and the final count runs from start to coinCount inclusive. For
        // example, coinCount 3 with start 1 gives 1 to 3 coins, while start 0 also allows none.
        int start = Random.Range(0, 2);
        coinCount = Random.Range(start, coinCount + 1);
        for (int i = 0; i < coinCount; i++)
        {
            var block = PopRandomBlockForBonus();
            var coin = Object.Instantiate(_coin);
            coin.transform.SetParent(_stage.CoinsLine.transform);
            coin.transform.localPosition = Vector3.zero;
            coin.transform.localScale = Vector3.one;
            coin.transform.localRotation = block.transform.localRotation * Quaternion.Euler(0, RandomOffset(), 0);
            coin.SubscribeBlock(block);
        }
    }

    private void AddExtraPoint(int extraPointCount)
    {
        if (extraPointCount == 0 || _extraPoint == null)
            return;

        // At least one extra point is placed whenever the count is positive, and at most the given
        // count.
        extraPointCount = Random.Range(1, extraPointCount + 1);

        for (int i = 0; i < extraPointCount; i++)
        {
            var block = PopRandomBlockForBonus();
            var extraPoint = Object.Instantiate(_extraPoint);
            extraPoint.transform.SetParent(_stage.ExtraLine.transform);
            extraPoint.transform.localPosition = Vector3.zero;
            extraPoint.transform.localScale = Vector3.one;
            extraPoint.transform.localRotation = block.transform.localRotation * Quaternion.Euler(0, RandomOffset(), 0);
            extraPoint.SubscribeBlock(block);
        }
    }
}
