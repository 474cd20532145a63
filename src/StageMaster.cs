/*
 * Tracks one stage's blocks and the die, obstacle, coin and extra-point lines found among its
 * children. Awake collects the blocks and subscribes to their destruction. Init hooks coin and
 * extra-point pickups and re-raises them as stage events. When no blocks remain, the stage raises
 * OnComplete, spawns a short-lived particle effect and deactivates itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageMaster : MonoBehaviour
{
    [SerializeField] private GameObject _stageParticle;
    [HideInInspector] public List<Block> Blocks;
    public int BlockCount { get { return Blocks.Count; } }
    public int MustDestroyBlockCount { get; private set; }
    [HideInInspector] public DieLine DieLine;
    [HideInInspector] public ObstacleLine ObstacleLine;
    [HideInInspector] public CoinsLine CoinsLine;
    [HideInInspector] public ExtraPointsLine ExtraLine;
    public int DestroyedBlockCount { get; private set; }
    public event Action OnDestroyBlock;
    public event Action OnPickUpCoin;
    public event Action OnPickUpExtraPoint;
    public event Action OnComplete;
    /// <summary>
    /// Checks the blocks directly rather than the counters, and is true for an empty list.
    /// </summary>
    public bool Completed
    {
        get
        {
            var result = true;
            foreach (var block in Blocks)
            {
                if (block.IsDestroyed == false)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }
    }

    public int Left => MustDestroyBlockCount;

    private void Awake()
    {
        Blocks = new List<Block>(GetComponentsInChildren<Block>());
        DieLine = transform.GetComponentInChildren<DieLine>();
        ObstacleLine = transform.GetComponentInChildren<ObstacleLine>();
        CoinsLine = transform.GetComponentInChildren<CoinsLine>();
        ExtraLine = transform.GetComponentInChildren<ExtraPointsLine>();
        // DieLine is initialised here, while the other lines are initialised only in Init.
        DieLine.Init();
        DestroyedBlockCount = 0;
        MustDestroyBlockCount = Blocks.Count;
        foreach (var block in Blocks)
        {
            block.OnDestroyed += DestroyedBlock;
        }
    }

    public void Init()
    {
        ObstacleLine.Init();
        CoinsLine.Init();
        ExtraLine.Init();
        foreach (var coin in CoinsLine.Coins)
        {
            coin.OnPickUp += PickUpCoin;
        }

        foreach (var extraPoint in ExtraLine.ExtraPoints)
        {
            extraPoint.OnPickUp += PickUpExtraPoint;
        }
    }

    public void Hide()
    {
        ObstacleLine.Hide();
        CoinsLine.Hide();
        ExtraLine.Hide();
    }

    public void Show()
    {
        ObstacleLine.Show();
        CoinsLine.Show();
        ExtraLine.Show();
    }

    private void PickUpCoin()
    {
        OnPickUpCoin?.Invoke();
    }
    private void PickUpExtraPoint()
    {
        OnPickUpExtraPoint?.Invoke();
    }
    private void DestroyedBlock()
    {
        DestroyedBlockCount++;
        MustDestroyBlockCount--;
        OnDestroyBlock?.Invoke();
        // For example, with 12 blocks the twelfth destroy takes the count from 1 to 0 and
        // completes the stage.
        if (MustDestroyBlockCount <= 0) CompleteStage();
    }
    private void CompleteStage()
    {
        // The counters are forced to their final values, so Left reads 0 and DestroyedBlockCount
        // equals the block total.
        DestroyedBlockCount = Blocks.Count;
        MustDestroyBlockCount = 0;
        OnComplete?.Invoke();

        var particle = Instantiate(_stageParticle, transform.position, Quaternion.identity);
        Destroy(particle, 1f);

        // Instantiate with only a position and rotation creates the particle without a parent, so
        // deactivating the stage does not hide it.
        if (gameObject.activeSelf)
            gameObject.SetActive(false);

    }
}
