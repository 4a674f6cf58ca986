/*
 * A material icon used in enchanting. UpdateSelectMaterial sets its icon and a frame tinted with
 * the grade colour of its quality. PlayTween flies it from one transform to another.
 */
using UnityEngine;

// 附魔: 选中的材料, 从材料格飞向经验条
public class SelectMaterial : MonoBehaviour
{
    private Layout_SelectMaterial _mLayout;
    private Layout_SelectMaterial _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_SelectMaterial>(gameObject);
            }
            return _mLayout;
        }
    }

    public void UpdateSelectMaterial(string icon, int quality)
    {
        _layout.imgIcon.spriteName = icon;
        _layout.imgFrame.spriteName = "BG01";
        _layout.imgFrame.color = ItemManager.instance.GetGradeColor(quality);
    }

    public void PlayTween(Transform from, Transform to)
    {
        _layout.tweenTs.from = from;
        _layout.tweenTs.to = to;
        // Resetting before playing restarts the tween from its start, whether an earlier flight is
        // still running or has finished.
        _layout.tweenTs.ResetToBeginning();
        _layout.tweenTs.PlayForward();
    }
}
