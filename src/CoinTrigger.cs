/*
 * Forwards trigger contacts on this child to the Coin in its parents. On a player contact it also
 * disables its own collider, so the coin is collected only once, and removes the BlockSnaper on
 * this object.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour {

    private Coin _coin;

    private void Awake() {
        _coin = GetComponentInParent<Coin>();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag.Equals("Player")) {
            GetComponent<Collider>().enabled = false;
            Destroy(GetComponent<BlockSnaper>());
        }
       // This runs for every contact, because Coin.TriggerEnter ignores colliders that are not the
       // player.
       _coin.TriggerEnter(gameObject, other);
    }
}
