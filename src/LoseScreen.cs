/*
 * Lose screen that offers a rewarded-ad revive and a skip button. Each time it is enabled it
 * resets both, starts a 2-second delay before skip fades in and requests a rewarded ad. If no ad
 * is available, the revive panel is hidden and skip appears at once. A fully watched ad hides the
 * revive panel and raises OnRevive, and a failed watch falls back to the skip button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using Ads;

[RequireComponent(typeof(Fade))]
public class LoseScreen : ScreenBase
{
    [SerializeField] private Text _levelNumber;
    [SerializeField] private Text _progressCount;
    [SerializeField] private Button _skip;
    [SerializeField] private Button _revive;
    [SerializeField] private GameObject _revivePanel;
    
    public event Action OnRevive;
    public Button.ButtonClickedEvent OnSkipBtnClick { get { return _skip.onClick; } }

    private void Awake()
    {
        _revive.onClick.AddListener(ReviveBtnClick);
    }
    
    private void OnEnable()
    {
        HideShownBtn();
        ShowRevive();
        StartShownSkipBtn();

        AdsSystem.Instance.RequestRewarded(string.Empty,
            result =>
            {
                if (result)
                {
                    ShowRevive();
                }
                else
                {
                    // Stopping coroutines cancels the pending delayed fade, so skip appears at
                    // once and does not fade in again later.
                    StopAllCoroutines();
                    HideRevive();
                    ShownSkipBtn();
                }
            },
            null,
            WatchFailed,
            WatchedAd);
    }

    private void WatchedAd()
    {
        HideRevive();
        Revive();
    }

    private void WatchFailed()
    {
        HideRevive();
        ShownSkipBtn();
    }

    private void ReviveBtnClick()
    {
        // The ad is shown only when the request result is true, and the slot that OnEnable fills
        // with WatchFailed is null here.
        AdsSystem.Instance.RequestRewarded(string.Empty,
            result =>
            {
                if (result)
                {
                    AdsSystem.Instance.ShowRewarded();
                }
            },
            null,
            null,
            WatchedAd);
    }

    private void Revive()
    {
        OnRevive?.Invoke();
    }

    private void StartShownSkipBtn()
    {
        StopAllCoroutines();
        HideShownBtn();
        StartCoroutine(Delay(2f, () =>
        {
            StartCoroutine(FadeInShownBtn());
        }));
    }

    private void ShownSkipBtn()
    {
        _skip.gameObject.SetActive(true);
    }

    private void HideShownBtn()
    {
        _skip.gameObject.SetActive(false);
    }

    public void ChangeLevel(string lvl)
    {
        _levelNumber.text = "Level " + lvl;
    }

    public void ChangeProgress(string progress)
    {
        _progressCount.text = progress + "% Complete";
    }

    public void HideRevive()
    {
        _revivePanel.gameObject.SetActive(false);
    }
    
    public void ShowRevive()
    {
        _revivePanel.gameObject.SetActive(true);
        // Restores full alpha on the skip image, which FadeInShownBtn may have left partly
        // transparent.
        _skip.image.color = new Color(_skip.image.color.r, _skip.image.color.g, _skip.image.color.b, 1);

    }

    private IEnumerator FadeInShownBtn()
    {
        _skip.gameObject.SetActive(true);
        _skip.image.color = new Color(_skip.image.color.r, _skip.image.color.g, _skip.image.color.b, 0);
        // Alpha rises by 2 × unscaled delta time per frame, so the fade takes about half a second
        // even when Time.timeScale is changed. At 60 fps each step adds about 0.033.
        for (float i = 0; i <= 1; i += 2f * Time.unscaledDeltaTime)
        {
            _skip.image.color = new Color(_skip.image.color.r, _skip.image.color.g, _skip.image.color.b, i);
            yield return null;
        }

        // The loop can stop just short of 1, so alpha is set exactly to 1 afterwards.
        _skip.image.color = new Color(_skip.image.color.r, _skip.image.color.g, _skip.image.color.b, 1);
    }

    private IEnumerator Delay(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
}
