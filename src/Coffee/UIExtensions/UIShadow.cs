/*
 * Declares the option sets for UI effects: the area an effect covers, how a color is combined,
 * blur level, shadow style and tone filter. Members use default numbering from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using UnityEngine.Events;

namespace Coffee.UIExtensions
{
    public enum EffectArea
    {
        RectTransform,
        Fit,
        Character
    }

    public enum ColorMode
    {
        Multiply,
        Fill,
        Add,
        Subtract,
    }

    public enum BlurMode
    {
        None,
        FastBlur,
        MediumBlur,
        DetailBlur,
    }

    public enum ShadowStyle : int
    {
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3,
    }

    public enum ToneMode
    {
        None,
        Grayscale,
        Sepia,
        Nega,
        Pixel,
        Mono,
        Cutoff,
        Hue,
    }
}
