/*
 * Inspector settings for floating text: three motion styles (popup, lineup and fade-out), each
 * with durations, hide timing and a start offset, plus a list of per-type appearance entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_FLOATTEXT : MonoBehaviour
{
    [System.Serializable]
    public class Popup
    {
        public float speed = 1;
        public float duration = 1;
        public float popTime = .3f;
        public float hideTime = .3f;
        /// <summary>
        /// Popup alone has a scale setting, default 5, alongside its pop time.
        /// </summary>
        public float popScale = 5;
        public Vector3 offset = Vector3.up;
    }
    [System.Serializable]
    public class Lineup
    {
        public float speed = 1;
        public float duration = 1;
        public float waitTime = .3f;
        public float hideTime = .3f;
        public Vector3 offset = Vector3.up;
    }
    [System.Serializable]
    public class FadeOut
    {
        public float duration = 1;
        public float hideTime = 0.3f;
        public Vector3 offset = Vector3.up;
    }

    public Popup popup;
    public Lineup lineup;
    public FadeOut fadeout;
    public List<FloatTextData> data;
}

/// <summary>
/// Appearance for one FloatTextType: a scale, a colour, a second colour and a gradient flag that is
/// off by default.
/// </summary>
[System.Serializable]
public class FloatTextData
{
    public FloatTextType type;
    public bool useGradient = false;
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;
    public Color color2 = Color.white;
}
