/*
 * A screen that exposes its serialized back button's click event so a controller can subscribe to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : ScreenBase
{
    [SerializeField]
    private Button _back;


    public Button.ButtonClickedEvent OnBackBtnClick
    {
        get
        {
            return _back.onClick;
        }
    }
}
