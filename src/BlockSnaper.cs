using UnityEngine;

/// <summary>
/// Holds its object at the place it had on the ring when it woke, every frame.
/// </summary>
public class BlockSnaper : MonoBehaviour
{
    private Vector3 _position;
    private Quaternion _rotation;

    private void Start()
    {
        _position = transform.localPosition;
        _rotation = transform.localRotation;
    }

    private void LateUpdate()
    {
        transform.localPosition = _position;
        transform.localRotation = _rotation;
    }
}
