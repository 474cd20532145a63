/*
 * A collectible coin tied to a block. SubscribeBlock links it to a Block so the coin hides when
 * that block breaks. TriggerEnter, called by a CoinTrigger child, acts only on the player: it
 * raises OnPickUp, spawns a particle, plays the coin sound and asks CoinAnimation, if present, to
 * move the touched object.
 */
using System;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public event Action OnPickUp;

    private Block _block;

    [SerializeField]
    private GameObject _coinParticle;

    /// <summary>
    /// SubscribeBlock must run first, because _block is set only there.
    /// </summary>
    public void UnsubscribeBlock() {
        _block.OnDestroyed -= OnDestroyBlock;
    }

    public void SubscribeBlock(Block block) {
        _block = block;
        _block.OnDestroyed += OnDestroyBlock;
    }

    private void OnDestroyBlock()
    {
        gameObject.SetActive(false);
        // The coin detaches after the first break, so a block that is enabled and broken again
        // does not touch this coin.
        _block.OnDestroyed -= OnDestroyBlock;
    }

    private void CreateParticle() {
        var particle = Instantiate(_coinParticle);
        particle.transform.position = transform.position;
        // The spawned particle object is removed after 1.5 seconds.
        Destroy(particle, 1.5f);
    }

    public void TriggerEnter(GameObject obj, Collider other) {
        if (other.tag.Equals("Player")) {
            if (OnPickUp != null) {
                OnPickUp();
            }
            CreateParticle();

            AudioController.Instance.PlayOnes(AudioController.Instance.ClipCoin);
            if (CoinAnimation.Instance != null) {
                CoinAnimation.Instance.Move(obj.transform);
            }
        }
    }
}
