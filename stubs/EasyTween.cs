// Stand-in for the EasyTween UI animation asset: OpenCloseObjectAnimation opens its target (shows it and
// grows it in) when it is closed, and closes it (shrinks it, then hides it) when it is open.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public Transform rectTransform;
    public float duration = 0.3f;

    private bool _opening;
    private float _elapsed = -1;

    public void OpenCloseObjectAnimation()
    {
        _opening = !rectTransform.gameObject.activeSelf;
        _elapsed = 0;
        rectTransform.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (_elapsed < 0)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        var t = Mathf.Clamp01(_elapsed / duration);
        rectTransform.localScale = Vector3.one * (_opening ? t : 1 - t);
        if (t >= 1)
        {
            _elapsed = -1;
            rectTransform.gameObject.SetActive(_opening);
        }
    }
}
