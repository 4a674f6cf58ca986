using System.Collections.Generic;

public class ChainSickTarget : ActionTarget
{
    private Layout_ChainSickTarget _mLayout;

    private Layout_ChainSickTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_ChainSickTarget;
            }
            return this._mLayout;
        }
    }

    public int chainedNumber
    {
        get
        {
            return this._layout.chainedNumber;
        }
    }

    public bool canBack
    {
        get
        {
            return this._layout.canBack;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> list = new List<Hero>();
        list.Add(target);
        Hero item = target;
        Hero hero = null;
        int num = 0x7fffffff;
        List<Hero> list2 = Hero.allHeros.FindAll((Hero h) => base.IsConfirmTarget(target, h) && h != target);
        for (int i = 1; i < this.chainedNumber; i++)
        {
            foreach (Hero hero3 in list2)
            {
                if (hero3.health < num)
                {
                    hero = hero3;
                    num = hero3.health;
                }
            }
            if (hero == null)
            {
                break;
            }
            list2.Remove(hero);
            if (this.canBack)
            {
                list2.Add(item);
            }
            list.Add(hero);
            item = hero;
            num = 0x7fffffff;
            hero = null;
        }
        return list;
    }
}
