/*
 * Hides and shows its GameObject, with an optional fade through a FadeCanvas added in Awake and a
 * separate speed for each direction. The _hiding and _showing flags drop repeat calls while the
 * matching fade runs. A faded hide deactivates the object only in its completion callback, while
 * Show activates the object first so the fade-in has something to play on.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    private bool _hiding;
    private bool _showing;
    private FadeCanvas _fadeCanvas;
    
    [SerializeField] private float _showSpeed = 6f;
    [SerializeField] private float _hideSpeed = 12f;
    
    private void Awake()
    {
        _fadeCanvas = gameObject.AddComponent<FadeCanvas>();
    }

    public void Hide(bool faded = true)
    {
        if (_hiding)
        {
            return;
        }

        if (faded)
        {
            _hiding = true;
            _fadeCanvas.Speed = _hideSpeed;
            _fadeCanvas.Out(true, () =>
            {
                _hiding = false;
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(bool faded = true)
    {
        if (_showing)
        {
            return;
        }

        gameObject.SetActive(true);

        if (faded)
        {
            _showing = true;
            _fadeCanvas.Speed = _showSpeed;
            _fadeCanvas.In(() =>
            {
                _showing = false;
            });
        }
        else
        {
            _fadeCanvas.Set(1);
        }
    }
}
