/*
 * Flies a coin object in two legs and then destroys it. First it is reparented to the main camera,
 * eased toward a point near the screen centre and grown in X and Z. After a short pause it is
 * eased toward this component's transform while shrinking back to its starting scale. Instance is
 * the last-assigned static handle, and only the most recently moved coin is remembered, so it can
 * be destroyed if this component is disabled.
 */
using System.Collections;
using UnityEngine;

public class CoinAnimation : MonoBehaviour
{
    private Transform _uiPosition;
    private Camera _camera;

    private Transform _lastMoved;

    public static CoinAnimation Instance;

    private float _delayInCentre = 0.3f;
    private float _toCentreSpeed = 10f;
    private float _toCoinSpeed = 5f;
    private float _scaleSpeed = 4f;

    private void Awake()
    {
        Instance = this;
        _camera = Camera.main;
        _uiPosition = transform;
    }

    public void Move(Transform trans)
    {
        _lastMoved = trans;
        StartCoroutine(MoveCoroutine(trans));
    }

    private IEnumerator MoveCoroutine(Transform trans)
    {
        // Dividing Screen.height by 1.6 puts the target above the vertical middle, and z = 1
        // places it one unit in front of the camera.
        var centrePosition = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 1.6f, 1));

        trans.SetParent(_camera.transform);
        var startScale = trans.localScale;

        while (Vector3.Distance(trans.position, centrePosition) > 0.3f)
        {
            trans.position = Vector3.Lerp(trans.position, centrePosition, _toCentreSpeed * Time.deltaTime);
            trans.localScale = Vector3.Lerp(trans.localScale, trans.localScale + new Vector3(1, 0, 1) * 0.1f, _scaleSpeed * Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(_delayInCentre);

        while (Vector3.Distance(trans.position, _uiPosition.position) > 0.3f)
        {
            trans.position = Vector3.Lerp(trans.position, _uiPosition.position, _toCoinSpeed * Time.deltaTime);
            trans.localScale = Vector3.Lerp(trans.localScale, startScale, _scaleSpeed * Time.deltaTime);
            yield return null;
        }

        Destroy(trans.gameObject);
    }

    private void OnDisable()
    {
        if (_lastMoved != null)
            Destroy(_lastMoved.gameObject);
    }
}
