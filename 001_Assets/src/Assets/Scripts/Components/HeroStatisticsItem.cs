/*
 * Shows one hero's damage as a number and as a bar scaled against the largest damage, with the bar
 * reset to zero and animated only when both values are positive, which also avoids dividing by
 * zero.
 */
using UnityEngine;

public class HeroStatisticsItem : Repeater {

    private Layout_HeroStatisticsItem _mLayout;
    private Layout_HeroStatisticsItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_HeroStatisticsItem>();
            }
            return _mLayout;
        }
    }

    public UISlider barHurt { get { return _layout.barHurt; } }

    public UILabel txtHurt { get { return _layout.txtHurt; } }


    public void UpdateContent(int hurt, int maxHurt) {

        txtHurt.text = hurt.ToString();
        barHurt.value = 0;
        if (hurt > 0 && maxHurt > 0) {
            Pool.GetComponent<SmoothSlider>(barHurt).Do(hurt * 1.0f / maxHurt, 1.0f, null, true, false);
        }
    }

}
