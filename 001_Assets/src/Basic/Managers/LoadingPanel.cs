using UnityEngine;

namespace Basic.Managers
{
    // The "please wait" panel shown over the UI (prefab GUI_LoadingPanel).
    public class LoadingPanel : Panel
    {
        private static LoadingPanel _current;

        public UILabel txtContent;

        // blockTouch: a mask keeps the UI below from being touched.
        public static void ShowLoading(string text, bool blockTouch)
        {
            if (_current == null)
            {
                _current = Pool.GetUI<LoadingPanel>("GUI_LoadingPanel", true);
            }
            _current.txtContent.text = text;
            if (blockTouch)
            {
                _current.MaskShow();
            }
            else
            {
                _current.MaskHide();
            }
        }

        public static void HideLoading()
        {
            if (_current != null)
            {
                Pool.Recycle(_current.gameObject);
                _current = null;
            }
        }
    }
}
