/*
 * The bouncing ball. StartMove makes the rigidbody dynamic and caches the RandomRotatator on the
 * active skin. While the ball is moving, landing on a Block or Pusher sets an upward velocity.
 * Touching a DieBlock, or anything under an Obstacle, deactivates the ball, spawns broken pieces,
 * plays a sound, vibrates and raises OnDie. Revive removes the pieces and puts the ball back at
 * its start position.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
public class Player : MonoBehaviour
{
    public event Action OnDie;

    [SerializeField]
    private float _force = 250, _gravityScale = 1;
    [SerializeField]
    private ParticleSystem blockDestroy;
    [SerializeField]
    private GameObject ballPieces;
    [SerializeField]
    private GameObject[] _skins;

    private Holder _holder;
    private Animation _animation;

    private Collider _collider;
    private Rigidbody _rb;
    private bool _move;
    private Vector3 _startPosition;
    private GameObject _pieces;
    private RandomRotatator _skin;

    private void Awake() {
        _holder = FindObjectOfType<Holder>();
        _rb = GetComponent<Rigidbody>();
        _collider = GetComponent<Collider>();
        _animation = GetComponent<Animation>();
        _startPosition = transform.position;
    }

    public void StartMove() {
        _move = true;
        _rb.isKinematic = false;
        // An active skin with a RandomRotatator must exist, because Jump uses _skin.
        _skin = GetSkin().GetComponent<RandomRotatator>();
    }

    private void OnCollisionEnter(Collision other) {
        if (_move) {
            // The first match wins, so an object with both Block and DieBlock makes the ball
            // bounce rather than die.
            if (other.gameObject.GetComponent<Block>() != null) {
                Jump();
            } else if (other.gameObject.GetComponent<Pusher>() != null) {
                AudioController.Instance.PlayOnes(AudioController.Instance.ClipBounce);
                Jump();
            } else if (other.gameObject.GetComponent<DieBlock>() != null) {
                Die();
            } else if (other.transform.GetComponentInParent<Obstacle>() != null) {
                Die();
            }
        }
    }

    public void ChangeSkin(int index) {
        for (int i = 0; i < _skins.Length; i++) {
            // Only the matching index stays active. An out-of-range index hides every skin, after
            // which GetSkin returns null.
            if (i == index) {
                _skins[i].SetActive(true);
            } else {
                _skins[i].SetActive(false);
            }
        }
    }

    public GameObject GetSkin() {
        for (int i = 0; i < _skins.Length; i++) {
            if (_skins[i].activeSelf) {
                return _skins[i];
            }
        }
        return null;
    }

    private void Jump()
    {
        // Velocity is set, not added, so each bounce starts at the same speed. Inside a physics
        // callback, Time.deltaTime is the fixed step: 250 × 0.02 = 5 units per second.
        _rb.velocity = new Vector3(0, _force * Time.deltaTime, 0);
        // This sets the global gravity for every rigidbody in the scene; a _gravityScale of 1
        // gives -9.8.
        Physics.gravity = new Vector3(0, -9.8f * _gravityScale, 0);
        _skin.AddRotateForce();
        _animation.Play();
    }

    private void OnCollisionExit(Collision other) {
        if (_move) {
            if (other.gameObject.GetComponent<DieBlock>() != null) {
                // Spawns a burst one unit below the ball's local position when it leaves a
                // DieBlock.
                var particle = Instantiate(blockDestroy.gameObject, transform.localPosition - Vector3.up, Quaternion.identity);
                Destroy(particle, 1f);
            }
        }
    }

    private void Die()
    {
        // The ball is deactivated before OnDie fires, so listeners see it inactive.
        gameObject.SetActive(false);
        _pieces = Instantiate(ballPieces, transform.position, Quaternion.identity);
        AudioController.Instance.PlayOnes(AudioController.Instance.ClipBounceBreak);
        VibrationController.Instance.Vibrate();

        if (OnDie != null) {
            OnDie();
        }
    }

    public void Revive() {
        Destroy(_pieces);
        _move = true;
        _rb.isKinematic = false;
        gameObject.SetActive(true);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.position = _startPosition;
    }
}
