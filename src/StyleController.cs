/*
 * Picks a visual style from _styleInfos by an index stored in PlayerPrefs under "Style" and shared
 * through a static property. SetNextStyle cycles that index, and ChangeStyle applies the chosen
 * style's background sprite to _bg.
 */
using System.Collections.Generic;
using UnityEngine;

public class StyleController : MonoBehaviour {

    [SerializeField]
    private List<StyleInfo> _styleInfos;
    [SerializeField]
    private SpriteRenderer _bg;

    private Holder _holder;

    public static int CurrentStyle {
        get { return PlayerPrefs.GetInt("Style"); }
        set { PlayerPrefs.SetInt("Style", value); }
    }

    public StyleInfo CurrentStyleInfo {
        // The stored index must lie within _styleInfos. A missing key reads as 0, the first style.
        get { return _styleInfos[CurrentStyle]; }
    }

    public void SetNextStyle() {
        CurrentStyle++;

        // Wraps after the last list entry.
        if (CurrentStyle >= _styleInfos.Count) {
            CurrentStyle = 0;
        }
    }

    public void ChangeStyle() {
        // A style without a background sprite leaves the current sprite in place.
        if (_styleInfos[CurrentStyle].BgSprite != null) {
            _bg.sprite = _styleInfos[CurrentStyle].BgSprite;
        }
    }

    public StyleInfo GetStyleInfo(int style) {
        return _styleInfos[style];
    }
}
