/*
 * Waits until the end of the first frame after Start, then calls OpenCloseObjectAnimation once on
 * the assigned EasyTween.
 */
using System.Collections;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour
{
    public EasyTween EasyTweenStart;

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        EasyTweenStart.OpenCloseObjectAnimation();
    }
}
