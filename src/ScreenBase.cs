/*
 * Base for screens that show and hide through a Fade component, so subclasses only call Show or
 * Hide while Fade does the work.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Fade))]
public class ScreenBase : MonoBehaviour
{
    private Fade _fade;
    public Fade Fade
    {
        get
        {
            // The lookup is cached, and AddComponent runs only if GetComponent finds no Fade on
            // this object.
            if (_fade == null)
            {
                _fade = GetComponent<Fade>();
            }
            if (_fade == null)
            {
                _fade = gameObject.AddComponent<Fade>();
            }
            return _fade;
        }
    }

    public void Hide(bool faded = true)
    {
        Fade.Hide(faded);
    }

    public void Show(bool faded = true)
    {
        Fade.Show(faded);
    }
}
