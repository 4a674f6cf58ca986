// 附魔: 选择英雄, 列出拥有的英雄, 点一个就选中它
public class SelectHeroPanel : Panel
{
    private Layout_SelectHeroPanel _mLayout;
    private Layout_SelectHeroPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SelectHeroPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Shown as a popup over a mask.
    /// </summary>
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    public void UpdateSelectHeroPanel()
    {
        // The count and the items are taken from the same mercenaries list, so every owned hero
        // gets exactly one cell.
        int count = HeroManager.instance.mercenaries.Count;
        _layout.phalanx.Build<SelectHeroItem, HeroData>(count, 1, HeroManager.instance.mercenaries.ToArray());
    }
}
