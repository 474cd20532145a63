/*
 * Groups one line of coins and animates the line in and out. Hide flattens it to zero height,
 * lifts it 0.35 above its parent and deactivates it. Show reactivates it at the parent origin and
 * grows it back to unit scale over 0.3 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinsLine
    : MonoBehaviour
{
    [HideInInspector]
    public List<Coin> Coins;

    public void Init()
    {
        // Init must run before Coins is read. With the default argument, coins on inactive objects
        // are skipped.
        Coins = new List<Coin>(GetComponentsInChildren<Coin>());
    }

    public void Hide()
    {
        transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);
        transform.localPosition = new Vector3(0, 0.35f, 0);
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0, 0, 0);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easeType", iTween.EaseType.easeOutSine));
    }
}
