/*
 * Keeps the drawn heroes in a list and the drawn effects in a map keyed by effect id, all behind
 * one static instance, so logic code can find the display object of a hero or an effect. Lookups
 * skip entries whose Unity object has been destroyed. Clear empties both collections.
 */
using System.Collections.Generic;

// The battle's display side: the drawn heroes and effects, found by the logic hero or the effect id.
public class DisplayManager
{
    private static DisplayManager _instance = new DisplayManager();
    public static DisplayManager instance
    {
        get { return _instance; }
    }

    private List<DHero> _heroes = new List<DHero>();
    private Dictionary<int, DFX> _fxs = new Dictionary<int, DFX>();

    public void AddHero(DHero hero)
    {
        _heroes.Add(hero);
    }

    public void RemoveHero(DHero hero)
    {
        _heroes.Remove(hero);
    }

    public DHero GetHero(Hero hero)
    {
        // Linear search that returns the first match, or null when no drawn hero belongs to that
        // logic hero.
        return _heroes.Find(h => h != null && h.hero == hero);
    }

    public void AddFX(DFX fx)
    {
        // An effect added with an id already in use replaces the earlier one.
        _fxs[fx.id] = fx;
    }

    public void RemoveFX(DFX fx)
    {
        _fxs.Remove(fx.id);
    }

    public DFX GetFX(int id)
    {
        DFX fx;
        // Returns null both for an unknown id and for an effect whose object was destroyed but
        // never removed.
        return _fxs.TryGetValue(id, out fx) && fx != null ? fx : null;
    }

    // 跟随某英雄的特效
    public List<DFX> GetFXs(Hero hero)
    {
        List<DFX> list = new List<DFX>();
        // Scans every registered effect, so the cost grows with their number.
        foreach (DFX fx in _fxs.Values)
        {
            if (fx != null && fx.hero == hero)
            {
                list.Add(fx);
            }
        }
        return list;
    }

    public void Clear()
    {
        _heroes.Clear();
        _fxs.Clear();
    }
}
