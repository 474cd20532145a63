using System;
using UnityEngine;

/// <summary>
/// Moves its CanvasGroup's alpha toward 1 (In) or 0 (Out) at Speed per unscaled second, then calls
/// back. A fade cut short by the object being switched off ends at once.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public float Speed = 1f;

    private CanvasGroup _canvasGroup;
    private float _target;
    private Action _done;

    private void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        if (_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }

    public void In(Action done)
    {
        Begin(1, done);
    }

    /// <summary>
    /// With fromOpaque the fade starts from full alpha.
    /// </summary>
    public void Out(bool fromOpaque, Action done)
    {
        if (fromOpaque)
        {
            Set(1);
        }
        Begin(0, done);
    }

    public void Set(float alpha)
    {
        _canvasGroup.alpha = alpha;
    }

    private void Begin(float target, Action done)
    {
        _target = target;
        _done = done;
    }

    private void Update()
    {
        if (_done == null)
        {
            return;
        }
        _canvasGroup.alpha = Mathf.MoveTowards(_canvasGroup.alpha, _target, Speed * Time.unscaledDeltaTime);
        if (_canvasGroup.alpha == _target)
        {
            Finish();
        }
    }

    private void OnDisable()
    {
        if (_done != null)
        {
            _canvasGroup.alpha = _target;
            Finish();
        }
    }

    private void Finish()
    {
        var done = _done;
        _done = null;
        done();
    }
}
