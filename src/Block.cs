/*
 * A breakable platform tile. When the player's collider stops touching it, it spawns a particle
 * burst in its own colour, plays the break clip, marks itself destroyed, raises OnDestroyed and
 * then deactivates itself. OnEnable clears the destroyed flag, so a re-enabled block counts as
 * intact again.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
    public event Action OnDestroyed;

    [SerializeField]
    private GameObject _destroyParticle;

    private bool _isDestroyed;
    private Transform _particlePosition;

    public Color Color {
        // Reading .material gives this renderer its own material instance, so recolouring one
        // block leaves other blocks that share the material unchanged.
        get { return GetComponent<Renderer>().material.color; }
        set { GetComponent<Renderer>().material.color = value; }
    }

    public bool IsDestroyed {
        get { return _isDestroyed; }
    }

    private void Awake() {
        // The child named "ParticlePosition" must exist, because DestroyParticle reads its
        // position to place the burst.
        _particlePosition = transform.Find("ParticlePosition");
    }

    private void OnEnable() {
        _isDestroyed = false;
    }

    private void DestroyParticle() {
        var particle = Instantiate(_destroyParticle, _particlePosition.position, Quaternion.identity).GetComponent<ParticleSystem>();
        // The burst is parented to the block's parent, not to the block, so it keeps playing after
        // this block deactivates itself a moment later.
        particle.transform.SetParent(transform.parent);
        particle.transform.position = _particlePosition.position;
        particle.transform.localScale = Vector3.one;
        particle.transform.localRotation = Quaternion.identity;
        // The prefab's first child must carry a second ParticleSystem, which gets the same colour
        // range.
        var inParticle = particle.transform.GetChild(0).GetComponent<ParticleSystem>();
        var particleMain = particle.main;
        var inMain = inParticle.main;

        float intensity = 1f,
              intensityLow = 0.8f;

        // Start colours vary between 80% and 100% of the block colour. For example, a colour of
        // (1, 0.5, 0) gives a range from (0.8, 0.4, 0, 0.8) to (1, 0.5, 0, 1).
        var color = new Color(Color.r * intensity, Color.g * intensity, Color.b * intensity, intensity);
        var colorLow = new Color(Color.r * intensityLow, Color.g * intensityLow, Color.b * intensityLow, intensityLow);
        particleMain.startColor = new ParticleSystem.MinMaxGradient(colorLow, color);
        inMain.startColor = new ParticleSystem.MinMaxGradient(colorLow, color);
        particle.Play();
        Destroy(particle.gameObject, 2);
    }

    /// <summary>
    /// The block breaks when the ball leaves it after a bounce, not when the ball lands.
    /// </summary>
    private void OnCollisionExit(Collision other) {
        if (other.collider.tag.Equals("Player")) {
            DestroyParticle();
            AudioController.Instance.PlayOnes(AudioController.Instance.ClipBreak);
            _isDestroyed = true;
            // The event fires while the block is still active, so listeners run before it
            // disappears.
            if (OnDestroyed != null) {
                OnDestroyed();
            }

            if (gameObject.activeSelf) {
                gameObject.SetActive(false);
            }
        }
    }
}
