/*
 * A bonus pickup tied to a block, which hides itself when that block breaks. When
 * ExtraPointTrigger reports a player contact, it plays the bonus sound, spawns an explosion at the
 * touched object and raises OnPickUp.
 */
using UnityEngine;
using System;

public class ExtraPoint : MonoBehaviour
{
    public event Action OnPickUp;

    [SerializeField]
    private GameObject _explision;

    private Block _block;

    private void DestroyParticle(Transform transf) {
        // The explosion is parented to this object's parent, reset to unit scale and identity
        // rotation, and removed after 2 seconds.
        var particle = Instantiate(_explision, transf.position,Quaternion.identity).GetComponent<ParticleSystem>();
        particle.transform.SetParent(transform.parent);
        particle.transform.position = transf.position;
        particle.transform.localScale = Vector3.one;
        particle.transform.localRotation = Quaternion.identity;
        Destroy(particle.gameObject, 2);
    }
    
    public void TriggerEnter(GameObject obj, Collider other) {
        if (other.transform.tag.Equals("Player")) {
            AudioController.Instance.PlayOnes(AudioController.Instance.ClipBonus);
            DestroyParticle(obj.transform);
            if (OnPickUp != null) {
                OnPickUp();
            }
        }
    }

    /// <summary>
    /// Valid only after SubscribeBlock has set _block.
    /// </summary>
    public void UnsubscribeBlock() {
        _block.OnDestroyed -= OnDestroyBlock;
    }

    public void SubscribeBlock(Block block) {
        _block = block;
        _block.OnDestroyed += OnDestroyBlock;
    }

    private void OnDestroyBlock() {
        gameObject.SetActive(false);
        // The pickup unsubscribes after one break, so later breaks of the same block are ignored.
        _block.OnDestroyed -= OnDestroyBlock;
    }
}
