/*
 * Passes every trigger contact on this child to the ExtraPoint in its parents, which filters for
 * the player. Unlike CoinTrigger, it keeps its collider enabled.
 */
using UnityEngine;

public class ExtraPointTrigger : MonoBehaviour {
    private ExtraPoint _extraPoint;

    private void Awake() {
        _extraPoint = GetComponentInParent<ExtraPoint>();
    }

    void OnTriggerEnter(Collider other)
    {
        _extraPoint.TriggerEnter(gameObject, other);
    }
}
