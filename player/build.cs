using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the scene and prefab builders: objects, texts, images and buttons wired as the editor wires them.
/// </summary>
public static class build
{
    /// <summary>
    /// A new object under parent (a RectTransform one when the parent is UI), optionally inactive.
    /// </summary>
    public static GameObject go(string name, Transform parent = null, bool active = true)
    {
        GameObject g = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
        }
        g.SetActive(active);
        return g;
    }

    public static Text text(string name, Transform parent, string value = "")
    {
        Text t = go(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    public static Image image(string name, Transform parent)
    {
        return go(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// Image + Button; on_click becomes a persistent listener (it must be a component's method).
    /// </summary>
    public static Button button(string name, Transform parent, UnityAction on_click = null)
    {
        Button b = new_button(name, parent);
        if (on_click != null)
        {
            b.onClick.AddPersistentListener(on_click);
        }
        return b;
    }

    public static Button button(string name, Transform parent, UnityAction<int> on_click, int arg)
    {
        Button b = new_button(name, parent);
        b.onClick.AddPersistentListener(on_click, arg);
        return b;
    }

    static Button new_button(string name, Transform parent)
    {
        Image i = image(name, parent);
        Button b = i.gameObject.AddComponent<Button>();
        b.targetGraphic = i;
        return b;
    }

    public static T add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }
}
