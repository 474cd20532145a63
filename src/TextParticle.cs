using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating text, shown where it stands and removed after its lifetime.
/// </summary>
public class TextParticle : MonoBehaviour
{
    [SerializeField]
    private float _lifeTime = 1f;

    public void Play(string text)
    {
        GetComponentInChildren<Text>().text = text;
        Destroy(gameObject, _lifeTime);
    }
}
