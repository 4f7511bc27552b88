// The host's part: what Unity's scene files and prefabs would hold, built in code. Objects, tags,
// prefabs and inspector fields only, with blank placeholder art (named empty sprites and clips);
// no game rule lives here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Label(string name, GameObject parent, bool active = true)
    {
        GameObject go = Ui(name, parent, active);
        go.AddComponent<Text>();
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y, float z = 0f)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T With<T>(this GameObject go, System.Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    public static GameObject Sprite(string name, GameObject parent, string sprite, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.With<SpriteRenderer>(r => r.sprite = Art(sprite));
        return go;
    }

    public static Sprite Art(string name) { return new Sprite(name); }
    public static Sprite[] Art(params string[] names) { return names.Select(Art).ToArray(); }

    public static GameObject Prefab(string name, System.Action<GameObject> build = null)
    {
        return Host.Prefab(() => { GameObject go = Obj(name); if (build != null) build(go); return go; });
    }

    /// <summary>A screen point over a world position, for the main camera.</summary>
    public static Vector2 ScreenPoint(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    /// <summary>A brick layout: 77 cells in 11 rows of 7, or 71 in 11 rows of 6 and 7 by turns.</summary>
    public static GameObject Layout(int cells)
    {
        GameObject layout = Obj("layout" + cells, null, true, "layoutonboard");
        int made = 0;
        for (int row = 0; made < cells; row++)
        {
            int width = cells == 77 || row % 2 == 1 ? 7 : 6;
            for (int col = 0; col < width; col++, made++)
            {
                GameObject cell = Sprite("cell" + made, layout, "empty").At((col - (width - 1) / 2f) * 0.8f, 4f - row * 0.45f);
                cell.tag = "rbrick";
                cell.With<BoxCollider2D>(b => b.size = new Vector2(0.75f, 0.4f));
            }
        }
        return layout;
    }

    public static Camera MainCamera()
    {
        GameObject cam = Obj("Main Camera", null, true, "MainCamera").At(0f, 0f, -10f);
        cam.With<qualitySettings>();
        return cam.With<Camera>();
    }
}
