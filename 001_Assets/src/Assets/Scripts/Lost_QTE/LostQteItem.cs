/*
 * One skill entry on the QTE skill page. It holds the skill's template and a canClick flag set
 * from outside, and it exposes the icon and effect objects of its layout.
 */
using UnityEngine;

// QTE技能页里的一个技能
public class LostQteItem : MonoBehaviour
{
    private Layout_LostQteItem _mLayout;
    private Layout_LostQteItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LostQteItem>();
            }
            return _mLayout;
        }
    }

    public QteTplItem qteTplItem;
    public bool canClick;

    public UISprite QteIcon { get { return _layout.QteIcon; } }
    public GameObject QteFX { get { return _layout.QteFX; } }
}
