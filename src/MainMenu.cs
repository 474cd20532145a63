/*
 * Main menu that exposes the start and shop buttons' click events to outside listeners and ties
 * two switchers to the Enable flags of the vibration and sound controllers. Handlers are attached
 * in Awake and the saved states are loaded in Start, after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Fade))]
public class MainMenu : ScreenBase
{
    [SerializeField] private Switcher _switcherVibrate;
    [SerializeField] private Switcher _switcherSound;
    [SerializeField] private Button _startBtn;
    [SerializeField] private Button _shopBtn;

    public Button.ButtonClickedEvent OnStartGameBtnClick { get { return _startBtn.onClick; } }
    public Button.ButtonClickedEvent OnShopBtnClick { get { return _shopBtn.onClick; } }

    private void Awake()
    {
        _switcherVibrate.OnChangeState += OnChangeVibrate;
        _switcherSound.OnChangeState += OnChangeSound;
    }

    private void Start()
    {
        _switcherVibrate.SetState(VibrationController.Instance.Enable);
        _switcherSound.SetState(AudioController.Instance.Enable);
    }

    private void OnChangeVibrate(bool state)
    {
        VibrationController.Instance.Enable = state;
    }

    private void OnChangeSound(bool state)
    {
        AudioController.Instance.Enable = state;
    }
}
