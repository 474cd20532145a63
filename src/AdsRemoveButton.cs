/*
 * Removes this ad-removal button when ads are already disabled at startup, or just after a
 * purchase disables them.
 */
using Ads;
using UnityEngine;

public class AdsRemoveButton : MonoBehaviour
{
    private void Awake()
    {
        if (AdsSystem.Instance.AdsDisabled)
        {
            Destroy(gameObject);
        }
    }

    public void OnPurchase()
    {
        AdsSystem.Instance.DisableAds();
        Destroy(gameObject, 0.1f);
    }
}
