/*
 * A deadly object tied to a block. Player dies on touching anything that has an Obstacle in its
 * parent chain. SubscribeBlock makes the obstacle deactivate when its block breaks and unsubscribe
 * after that first break. Quality is a per-object ObstacleQuality value.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public ObstacleQuality Quality;

    private Block _block;

    public void UnsubscribeBlock() {
        _block.OnDestroyed -= OnDestroyBlock;
    }

    public void SubscribeBlock(Block block) {
        _block = block;
        _block.OnDestroyed += OnDestroyBlock;
    }

    private void OnDestroyBlock() {
        gameObject.SetActive(false);
        _block.OnDestroyed -= OnDestroyBlock;
    }
}
