using System.Collections.Generic;
using UnityEngine;

// Helpers for finding widgets by name and dressing sprites and buttons.
public static class UIUtil
{
    public static readonly Color GrayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    // The T on the first object named name under go (go included), hidden ones too: callers hide what they find again.
    public static T GetChildByName<T>(GameObject go, string name, bool includeInactive = true) where T : Component
    {
        foreach (Transform child in go.GetComponentsInChildren<Transform>(includeInactive))
        {
            if (child.name == name)
            {
                return child.GetComponent<T>();
            }
        }
        return null;
    }

    // The Ts on the objects named prefix+from .. prefix+to under go, in that order; missing ones are left out.
    public static List<T> GetChildrenByName<T>(GameObject go, string prefix, int from, int to, bool includeInactive = false) where T : Component
    {
        string[] names = new string[to - from + 1];
        for (int i = from; i <= to; i++)
        {
            names[i - from] = prefix + i;
        }
        return GetChildrenByName<T>(go, includeInactive, names);
    }

    public static List<T> GetChildrenByName<T>(GameObject go, bool includeInactive, params string[] names) where T : Component
    {
        List<T> list = new List<T>();
        foreach (string name in names)
        {
            T child = GetChildByName<T>(go, name, includeInactive);
            if (child != null)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public static T GetComponentByName<T>(this T[] components, string name) where T : Component
    {
        foreach (T component in components)
        {
            if (component.name == name)
            {
                return component;
            }
        }
        return null;
    }

    // The open panel of type T, if any.
    public static T GetPanel<T>() where T : Panel
    {
        foreach (Panel panel in Panel.allPanelsWithFixDepth)
        {
            T found = panel as T;
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // A soul-stone chip: the icon as is, in the frame of its quality.
    public static void SetChipSprite(UISprite icon, UISprite grade, string iconName, int quality)
    {
        icon.spriteName = iconName;
        grade.spriteName = "BG" + quality.ToString().PadLeft(2, '0');
    }

    public static void SetButtonColor(UIButton button, Color color)
    {
        button.defaultColor = color;
        button.hover = color;
        button.pressed = color;
    }

    public static void SetButtonSpriteName(UIButton button, string spriteName)
    {
        button.normalSprite = spriteName;
        button.hoverSprite = spriteName;
        button.pressedSprite = spriteName;
    }

    // text in NGUI's colour markup: [rrggbb]text[-]
    public static string GetColorCode(Color32 color, string text)
    {
        return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", color.r, color.g, color.b, text);
    }

    public static void SetPlayerIconSprite(UISprite sprite, string icon)
    {
        sprite.spriteName = icon;
    }

    public static void PlayerChildParticle(GameObject go)
    {
        foreach (ParticleSystem particle in go.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
    }
}
