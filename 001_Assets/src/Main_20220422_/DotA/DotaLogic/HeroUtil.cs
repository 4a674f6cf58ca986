using System;
using System.Reflection;
using UnityEngine;

// Builds a hero's logic from its prefab: for each Layout_X configuration component the logic class X
// is added, on the hero's object for the hero's own layouts and on one child object per skill.
// The components wake once all are there (HeroAI and SimpleAI each look for the other).
public static class HeroUtil
{
    private const string LAYOUT_PREFIX = "Layout_";

    public static Hero BulidHero(MatchObject mo, HeroData data)
    {
        GameObject go = mo.gameObject;
        MatchBehavior.BeginBuild();
        // the skills first: Hero's Awake collects their actions
        foreach (Transform child in go.transform)
        {
            if (child.GetComponent<Layout_HeroAction>() != null)
            {
                MatchObject skill = new MatchObject(child.gameObject);
                mo.AddChild(skill);
                _AddLogic(skill, child.gameObject);
            }
        }
        Hero hero = new Hero();
        hero.baseData = data;
        mo.AddComponent(hero);
        mo.AddComponent<HeroAI>();
        if (go.GetComponent<Layout_SimpleAI>() != null)
        {
            mo.AddComponent<SimpleAI>();
        }
        _AddLogic(mo, go);
        MatchBehavior.EndBuild();
        return hero;
    }

    // Adds X for every Layout_X on the object, in the order of the components, with its layout field set
    // before it wakes. The hero's own and the AI's layouts are taken above.
    private static void _AddLogic(MatchObject mo, GameObject go)
    {
        foreach (MonoBehaviour layout in go.GetComponents<MonoBehaviour>())
        {
            if (layout is Layout_Hero || layout is Layout_SimpleAI)
            {
                continue;
            }
            Type type = _LogicType(layout.GetType());
            if (type == null)
            {
                continue;
            }
            MatchBehavior behavior = (MatchBehavior)Activator.CreateInstance(type);
            FieldInfo field = type.GetField("layout", BindingFlags.Public | BindingFlags.Instance);
            if (field != null && field.FieldType.IsInstanceOfType(layout))
            {
                field.SetValue(behavior, layout);
            }
            mo.AddComponent(behavior);
        }
    }

    // The logic class X that a Layout_X configures, if the game has it.
    private static Type _LogicType(Type layoutType)
    {
        if (!layoutType.Name.StartsWith(LAYOUT_PREFIX))
        {
            return null;
        }
        Type logic = layoutType.Assembly.GetType(layoutType.Name.Substring(LAYOUT_PREFIX.Length));
        if (logic != null && typeof(MatchBehavior).IsAssignableFrom(logic) && !logic.IsAbstract)
        {
            return logic;
        }
        return null;
    }
}
