/*
 * Turns horizontal touch drags into a spin of this object about its local up axis. While Freeze is
 * set, LateUpdate does nothing. Otherwise MobileInput turns the first touch's x movement between
 * frames into a smoothed rotate speed, and StopRotate eases that speed toward zero once the finger
 * stops or lifts. The first touch that does not start over UI raises OnFirstTouch once, until
 * ResetFirstTouch re-arms it. EditorInput does the same with the mouse.
 */
using System;
using UnityEngine;

public class InputController : MonoBehaviour {
    public event Action OnFirstTouch;

    private float _expireAngle;
    private float _axis;
    /// <summary>
    /// Lerp rate: each frame moves the speed a fraction _speed × deltaTime toward its target, about
    /// 0.18 at 60 fps.
    /// </summary>
    private float _speed = 11;
    /// <summary>
    /// Converts pixels to degrees per frame. A 10-pixel drag targets 0.4 × 10 = 4 degrees.
    /// </summary>
    private float _maxAngle = 0.4f;
    private float _rotateSpeed;
    private bool _startRotate;
    private bool _firstTouch;
    private bool _freeze;

    private float _previousAxis;
    private float _currentAxis;
    private bool _uiTouched;

    public bool Freeze {
        get {
            return _freeze;
        }
        set {
            // Setting Freeze either way zeroes the speed, so the spin stops at once instead of
            // coasting.
            _startRotate = false;
            _axis = 0;
            _expireAngle = 0;
            _rotateSpeed = 0;

            // On unfreeze the current finger x is recorded, so the first Moved delta of an ongoing
            // touch starts from where the finger is.
            if (Input.touches.Length == 1 && !value) {
                _currentAxis = Input.touches[0].position.x;
            } else {
                _currentAxis = 0;
            }
            _previousAxis = _currentAxis;
            _freeze = value;
        }
    }

    private void Awake() {
    }

    public void ResetFirstTouch() {
        _firstTouch = false;
    }

    private void LateUpdate() {
        if (Freeze) {
            return;
        }
        MobileInput();
    }

    private void EditorInput() {
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            _startRotate = true;
            if (!_firstTouch) {
                _firstTouch = true;
                if (OnFirstTouch != null) {
                    OnFirstTouch();
                }
            }
        } else if (Input.GetMouseButton(0) && _startRotate) {
            _axis = Input.GetAxis("Mouse X");
            _expireAngle = _maxAngle;
            _rotateSpeed = Mathf.Lerp(_rotateSpeed, _expireAngle * _axis, _speed * Time.deltaTime);
        } else {
            StopRotate();
        }
        // The sign is flipped, so a rightward drag (positive axis) gives a negative rotation
        // angle.
        this.transform.Rotate(Vector3.up, -1 * _rotateSpeed);
    }

    private void MobileInput() {
        if (Input.touches.Length > 0 ) {
            //touch start
            if(Input.touches[0].phase == TouchPhase.Began && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0)) {
                _uiTouched = false;
                _startRotate = true;
                _currentAxis = Input.touches[0].position.x;
                _previousAxis = _currentAxis;
                if (!_firstTouch) {
                    _firstTouch = true;
                    if (OnFirstTouch != null) {
                        OnFirstTouch();
                    }
                }
            //touch ui
            } else if (Input.touches[0].phase == TouchPhase.Began && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0)) {
                // A touch that started on UI is flagged, so its later moves do not rotate.
                _uiTouched = true;
                //rotateMobile
            } else if (Input.touches[0].phase == TouchPhase.Moved && !_uiTouched) {
                _currentAxis = Input.touches[0].position.x;
                // For example, a finger moving from x = 300 to 320 gives an axis of 20 and a
                // target of 8. At 60 fps the speed then goes from 0 to about 1.47.
                _axis = _currentAxis - _previousAxis;
                _previousAxis = _currentAxis;
                _expireAngle = _maxAngle;
                _rotateSpeed = Mathf.Lerp(_rotateSpeed, _expireAngle * _axis, _speed * Time.deltaTime);
                //Stop moth
            } else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled && !_uiTouched) {
                StopRotate();
                //Stop moth
            } else {
                StopRotate();
            }
            //stop moth
        } else {
            StopRotate(); 
        }
        this.transform.Rotate(Vector3.up, -1 * _rotateSpeed);
    }
    private void StopRotate() {
        _startRotate = false;
        _axis = 0;
        _expireAngle = 0;
        // The same lerp factor decays the speed each frame, for example 4 to about 3.27 at 60 fps.
        _rotateSpeed = Mathf.Lerp(_rotateSpeed, 0, _speed * Time.deltaTime);
    }
}
