/*
 * Shows a pooled hint label under the 2D UI layer and recycles it after _SHOW_TIME seconds through
 * Engine.DoAfter, so Engine.Instance must be set. The global alias lets every file name it Hint.
 */
global using Hint = Basic.Managers.Hint;

using UnityEngine;

namespace Basic.Managers
{
    // A line of text that shows over the UI for a moment (prefab GUI_Hint, its text on the child "Label").
    public static class Hint
    {
        private const float _SHOW_TIME = 2f;

        public static void Show(string text)
        {
            _Show(text);
        }

        public static void Show(string text, int fontSize)
        {
            UILabel label = _Show(text);
            int oldFontSize = label.fontSize;
            label.fontSize = fontSize;
            // The pooled label is reused by later hints, so its size is put back when the hint
            // ends.
            Engine.Instance.DoAfter(_SHOW_TIME, () => label.fontSize = oldFontSize);
        }

        public static void Show(string text, int fontSize, Color color)
        {
            UILabel label = _Show(text);
            int oldFontSize = label.fontSize;
            Color oldColor = label.color;
            label.fontSize = fontSize;
            label.color = color;
            // The color is put back with the size for the same reason.
            Engine.Instance.DoAfter(_SHOW_TIME, () =>
            {
                label.fontSize = oldFontSize;
                label.color = oldColor;
            });
        }

        private static UILabel _Show(string text)
        {
            GameObject go = Pool.Get("GUI_Hint", Scene.Instance.uiLayer2D);
            UILabel label = UIUtil.GetChildByName<UILabel>(go, "Label", true);
            if (label == null)
            {
                label = Pool.GetComponent<UILabel>(go);
            }
            label.text = text;
            Engine.Instance.DoAfter(_SHOW_TIME, () => Pool.Recycle(go));
            return label;
        }
    }
}
