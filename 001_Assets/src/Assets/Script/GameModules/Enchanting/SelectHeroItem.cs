/*
 * One cell of the enchanting hero list. Setting data redraws the hero photo. A click sends the
 * chosen hero's template id to the enchanting panel in the Select_Hero state and then hides the
 * selection panel.
 */
using PureMVC.Patterns;
using UnityEngine;

// 附魔选择英雄面板的一项: 英雄头像, 点击选中这个英雄
public class SelectHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    private HeroData _data;

    private Layout_SelectHeroItem _mLayout;
    private Layout_SelectHeroItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_SelectHeroItem>(gameObject);
            }
            return _mLayout;
        }
    }

    public HeroData data
    {
        get { return _data; }
        set
        {
            _data = value;
            Pool.GetComponent<HeroPhoto>(_layout.heroPhoto).UpdateContent(_data);
        }
    }

    void Awake()
    {
        // Hooked once for the life of the object, so a cell reused with new data keeps a single
        // handler.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

    private void _OnClick(GameObject go)
    {
        // The state goes first as an int and the template id second, together in one object array.
        Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { (int)EnchantingPanel.EnchantState.Select_Hero, _data.tplID });
        Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
    }
}
