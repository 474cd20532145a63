/*
 * Groups one line of extra points and animates the line in and out. Hide flattens it to zero
 * height, lifts it 0.35 above its parent and deactivates it. Show reactivates it at the parent
 * origin and scales it back to one over 0.3 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExtraPointsLine : MonoBehaviour
{
    [HideInInspector]
    public List<ExtraPoint> ExtraPoints;
    
    public void Init()
    {
        // Init must run before ExtraPoints is read, and it skips pickups on inactive objects.
        ExtraPoints = new List<ExtraPoint>(GetComponentsInChildren<ExtraPoint>());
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
