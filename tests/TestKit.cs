/*
 * Shared base for the game tests, with static builders for scene objects. Each test gets its own
 * persistent folder, and the base resets the engine host, plugin, singletons, Spine length table
 * and loading statics. Dispose resets the host again and deletes the folder. Scene registers a
 * build action, loads it and steps once. Window registers a pop-up as a resource, and Wire and
 * Buttons fill public fields by reflection. Much of this state is static, so the assembly
 * attribute runs tests one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for the tests: a fresh world per test, and builders for the objects a scene or
// prefab would hold.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance: the "N" format gives 32 hex digits without hyphens.
    /// </summary>
    readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Reset();
        // The path is set before loadDatas below, so game data is read from this test's own, still
        // empty folder.
        EngineHost.SetPersistentDataPath(persistent);
        PluginManager.Instance.Reset();
        Spine.AnimationState.ClearLengths();
        // Destroying these singletons lets the next Instance access in the test build a new one.
        Singleton<GameManager>.Instance.DestroyInstance();
        Singleton<PopWindowMgr>.Instance.DestroyInstance();
        GameData.Instance.loadDatas();
        // Static values the tests assert on, so each test starts from the same values.
        LoadingManager.SCENE_NAME = "HomePage";
        LoadingManager.delay = 4f;
        // The streaming assets folder is one per process: each test starts with it empty.
        if (Directory.Exists(Application.streamingAssetsPath))
        {
            Directory.Delete(Application.streamingAssetsPath, true);
        }
    }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(persistent))
        {
            Directory.Delete(persistent, true);
        }
    }

    // Builds a scene the way Unity loads one: every Awake after the whole scene exists.
    protected static void Scene(string name, Action build)
    {
        // The host builds the scene from this action when the name is loaded. Calling Scene again
        // with the same name, as the map tests do, passes a new build action and loads the scene
        // again.
        EngineHost.RegisterScene(name, build);
        SceneManager.LoadScene(name);
        EngineHost.Step();
    }

    protected static GameObject Go(string name, Transform parent = null)
    {
        // Every object gets a RectTransform, so casts like the one in Window succeed. SetParent
        // with false keeps local position, rotation and scale as set.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    protected static Transform Canvas()
    {
        GameObject canvas = Go("Canvas");
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    protected static Button Btn(string name, Transform parent = null)
    {
        GameObject go = Go(name, parent);
        // The Image is added before the Button, matching a button made in the editor.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    protected static Toggle Tog(string name, Transform parent = null)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Toggle>();
    }

    protected static Image Img(string name, Transform parent = null)
    {
        return Add<Image>(name, parent);
    }

    protected static SpriteRenderer Sprite(string name, Transform parent = null)
    {
        return Add<SpriteRenderer>(name, parent);
    }

    protected static BoxCollider2D Box(string name, Vector3 position, Transform parent = null)
    {
        BoxCollider2D box = Add<BoxCollider2D>(name, parent);
        // Sets the world position, not the local one, so targets sit at the given coordinates
        // whatever the parent's offset is.
        box.transform.position = position;
        box.size = new Vector2(100, 100);
        return box;
    }

    // A pop-up prefab at Resources "PopWindows/<name>": the window script, its content and background.
    protected static T Window<T>(string name, Action<T> wire = null) where T : PopWindow
    {
        // The window's background, content and rect fields are set before the wire action runs, so
        // that action can use them. The prefab is then registered under "PopWindows/" plus the
        // name.
        GameObject root = EngineHost.MakePrefab(new GameObject(name, typeof(RectTransform)));
        Image bg = Img("bg", root.transform);
        RectTransform content = Go("content", root.transform).transform as RectTransform;
        T window = root.AddComponent<T>();
        window.m_FullScreenBg = bg;
        window.m_WindowContent = content;
        window.rectTransform = root.transform as RectTransform;
        if (wire != null)
        {
            wire(window);
        }
        EngineHost.RegisterResource("PopWindows/" + name, root);
        return window;
    }

    protected static Sprite Pic(string name)
    {
        // A blank 4×4 sprite with a centred pivot and 100 pixels per unit. Only its name matters
        // to the tests.
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100);
        sprite.name = name;
        return sprite;
    }

    // A small real PNG under the streaming assets folder.
    protected static void Png(string relativePath, int width = 4, int height = 4)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
    }

    protected static void Pngs(string folder, string stem, int count, string ext = ".png")
    {
        // Numbering starts at 1: Pngs("a", "f", 3) writes a/f1.png, a/f2.png and a/f3.png.
        for (int i = 1; i <= count; i++)
        {
            Png(folder + "/" + stem + i + ext);
        }
    }

    protected static void NoException()
    {
        // Fails if any captured log line begins with "Exception".
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
    }

    // Fills every unset public field as the inspector would: a child object with the field's type, a blank asset.
    protected static void Wire(object o, Transform parent)
    {
        foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Fields that already hold a value yield null and are left as they are. The checks run
            // in order, so a Button field gets a full button with its Image. Transform and
            // RectTransform fields get the child's own transform, because those are not added as
            // components. Any other Component type is added to a new child, and all other types
            // stay unset.
            object v = f.GetValue(o) != null ? null
                : t == typeof(Material) ? new Material((Shader)null) : t == typeof(Texture) ? new Texture2D(9, 9)
                : t == typeof(Sprite) ? Pic(f.Name) : t == typeof(GameObject) ? Go(f.Name, parent) : t == typeof(Button) ? Btn(f.Name, parent)
                : t == typeof(Transform) || t == typeof(RectTransform) ? Go(f.Name, parent).transform
                : t.IsSubclassOf(typeof(Component)) ? Go(f.Name, parent).AddComponent(t) : null;
            if (v != null)
            {
                f.SetValue(o, v);
            }
        }
    }

    // A pop-up prefab with every Button field wired to a button of its own.
    protected static T Wired<T>(string name) where T : PopWindow
    {
        return Window<T>(name, w => Buttons(w, w.transform));
    }

    protected static void Buttons(object target, Transform parent)
    {
        // Unlike Wire, this replaces Button fields that are already set. GetFields() with no flags
        // returns public fields, static and instance.
        foreach (FieldInfo f in target.GetType().GetFields())
        {
            if (f.FieldType == typeof(Button))
            {
                f.SetValue(target, Btn(f.Name, parent));
            }
        }
    }
}
