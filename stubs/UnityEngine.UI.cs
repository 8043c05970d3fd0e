// Stand-in for the Unity engine's UI image (UnityEngine.UI): only its fill, 0..1.
using System;

namespace UnityEngine.UI;

public class Image : Behaviour
{
    float fill;
    public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
}
