/*
 * At Start, casts a ray from this object along _dir (up by default). If the first thing hit
 * carries a DieBlock, that object is destroyed together with this component.
 */
using UnityEngine;

public class DieBlockDestroyer : MonoBehaviour
{
    [SerializeField]
    private Vector3 _dir = Vector3.up;

    private DieBlock _block;

    private RaycastHit _hit;

    void Start()
    {
        _block = GetBlock(transform.position);

        if (_block != null)
        {
            Destroy(_block.gameObject);
            Destroy(this);
        }
    }

    private DieBlock GetBlock(Vector3 from)
    {
        // Only the nearest hit is examined, so a DieBlock behind another collider is not found.
        if (Physics.Raycast(from, _dir, out _hit, Mathf.Infinity))
        {
            
            return _hit.collider.GetComponent<DieBlock>();
        }

        return null;
    }
}
