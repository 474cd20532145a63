using UnityEngine;

/// <summary>
/// Spins a ball skin about a random axis; each push sets a new spin that then decays.
/// </summary>
public class RandomRotatator : MonoBehaviour
{
    [SerializeField]
    private float _maxSpeed = 360f;
    [SerializeField]
    private float _damping = 2f;

    private Vector3 _axis = Vector3.up;
    private float _speed;

    public void AddRotateForce()
    {
        _axis = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        _speed = Random.Range(-_maxSpeed, _maxSpeed);
    }

    private void Update()
    {
        transform.Rotate(_axis, _speed * Time.deltaTime);
        _speed = Mathf.Lerp(_speed, 0, _damping * Time.deltaTime);
    }
}
