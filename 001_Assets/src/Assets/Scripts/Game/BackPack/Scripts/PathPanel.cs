/*
 * Shows where to obtain a goods: the linked hero's icon and name, a held-versus-needed count, and
 * one row for each dungeon listed on the goods entity. Reset(id) fills everything and does nothing
 * for an unknown id. The back button returns the object to the pool.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PathPanel : Panel
{
    private Layout_PathPanel _mLayout;
    private Layout_PathPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = base.GetComponent<Layout_PathPanel>();
            return _mLayout;
        }
    }

    public Phalanx item
    {
        get { return _layout.item; }
    }
    public UIButton backBtn
    {
        get { return _layout.backBtn; }
    }
    public UILabel name
    {
        get { return _layout.name; }
    }
    public UISprite icon
    {
        get { return _layout.icon; }
    }
    public UILabel sum
    {
        get { return _layout.sum; }
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(backBtn).onClick += this._OnClickBack;
    }
    protected override void _Dispose()
    {
        base._Dispose();
    }
    /// <param name="id">物品id</param>
    public void Reset(int id)
    {
        GoodsEntity Entity = ItemManager.instance.GetGoodsEntity(id);
        if (Entity != null)
        {
            icon.spriteName = HeroManager.instance.GetUnHeroByPetid(id).icon;
            name.text = HeroManager.instance.GetUnHeroByPetid(id).name;
            // The text takes the entity's event_value and the first needSoulStone entry of the
            // hero that GetUnHeroByPetid returns.
            sum.text = Basic.Managers.OTManager.Get("has_item_count_des", Entity.event_value.ToString(),
                                                     HeroManager.instance.GetUnHeroByPetid(id).needSoulStone[0].ToString());
            // Builds one column with a row per dungeon, then gives each Pathitem its dungeon entry
            // by index.
            item.Reset(Entity.dungeon.Length, 1, Entity.dungeon.Length);
            for (int i = 0; i < Entity.dungeon.Length; i++)
            {
                Pool.GetComponent<Pathitem>(item.items[i]).UpdateItem(Entity.dungeon[i]);
            }
        }
    }
    private void _OnClickBack(GameObject go)
    {
        // Closing is done by recycling the object directly, not through a notification.
        Pool.Recycle(this.gameObject);
    }
}
