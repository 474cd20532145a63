/*
 * Serializable style data pairing a background sprite with the colour that StageCreator applies to
 * every block.
 */
using System;
using UnityEngine;

[Serializable]
public class StyleInfo
{
    [SerializeField] public Sprite BgSprite;
    [SerializeField] public Color PlatformColor;
}
