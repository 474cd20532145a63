/*
 * A two-state toggle driven by a Button on the same object. Each click makes one of two objects
 * active and the other inactive. It then points the button's target graphic at the active object's
 * Image and raises OnChangeState with the new value. Awake reads the starting state from which
 * object is already active, and SetState forces a given state from code, also raising the event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Switcher : MonoBehaviour
{
    private Button _button;
    public GameObject OnState;
    public GameObject OffState;
    public bool IsOn = true;

    public event Action<bool> OnChangeState;

    void Awake()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(ChangeState);
        TrackEnable();
    }

    void TrackEnable()
    {
        // When both objects or neither is active, the state is ambiguous, so ChangeState flips
        // IsOn, makes the objects consistent and fires the event. With IsOn at its default true,
        // this ends in the off state.
        if (OnState.activeSelf && !OffState.activeSelf)
        {
            IsOn = true;
            _button.targetGraphic = OnState.GetComponent<Image>();
        }
        else if (!OnState.activeSelf && OffState.activeSelf)
        {
            IsOn = false;
            _button.targetGraphic = OffState.GetComponent<Image>();
        }
        else
            ChangeState();
    }

    public void SetState(bool state)
    {
        if (!state)
        {
            OnState.SetActive(false);
            OffState.SetActive(true);
            _button.targetGraphic = OffState.GetComponent<Image>();
            IsOn = false;
        }
        else
        {
            OnState.SetActive(true);
            OffState.SetActive(false);
            _button.targetGraphic = OnState.GetComponent<Image>();
            IsOn = true;
        }
        // Both SetState and a click notify listeners, even when the new state equals the old one.
        if (OnChangeState != null)
            OnChangeState(IsOn);
    }

    private void ChangeState()
    {
        if (IsOn)
        {
            OnState.SetActive(false);
            OffState.SetActive(true);
            _button.targetGraphic = OffState.GetComponent<Image>();
            IsOn = false;
        }
        else
        {
            OnState.SetActive(true);
            OffState.SetActive(false);
            _button.targetGraphic = OnState.GetComponent<Image>();
            IsOn = true;
        }
        if (OnChangeState != null)
            OnChangeState(IsOn);
    }
}
