using UnityEngine;

// Floating text over a drawn hero: damage numbers, cures, states; it goes after a second.
public static class FloatText
{
    public static void Show(Hero hero, FloatTextType type, string text)
    {
        DHero dHero = DisplayManager.instance.GetHero(hero);
        if (dHero == null)
        {
            return;
        }
        GameObject go = new GameObject("FloatText_" + type);
        go.transform.parent = dHero.transform;
        go.AddComponent<UILabel>().text = text;
        Object.Destroy(go, 1f);
    }

    public static void Show(Hero hero, FloatTextType type, int value, bool isMagic)
    {
        Show(hero, type, value > 0 ? "+" + value : value.ToString());
    }
}
