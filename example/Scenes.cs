// The build's scene table, by build index, each scene's objects wired as the inspector would
// wire them. Textures, clips and skins are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each builder here runs from Engine.Load after the old scene's objects are cleared, so every
/// GameObject it makes joins the scene being loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scenes 5 and 6 share one builder, so the day and rainy levels get identical objects.
    /// </summary>
    public static readonly Scene[] Table =
    {
        new Scene(0, "menu", Menu),
        new Scene(1, "controls", () => Wire(Script<controlls>("controlls"))),
        new Scene(2, "modes", Modes),
        new Scene(3, "loading", () => Wire(Script<Loading>("Loading"))),
        new Scene(4, "rain loading", () => Wire(Script<rain>("rain"))),
        new Scene(5, "day", Level),
        new Scene(6, "Rainy", Level),
    };

    /// <summary>Each stop's four trigger tags, in the order the stops are parked.</summary>
    public static readonly string[][] Stops =
    {
        new[] { "stopFL", "stopFR", "stopRL", "stopRR" },
        new[] { "stopf", "stopg", "stoph", "stopi" },
        new[] { "stopf1", "stopf2", "stopf3", "stopf4" },
        new[] { "stopf5", "stopf6", "stopf7", "stopf8" },
        new[] { "stop9", "stop10", "stop11", "stop12" },
    };

    static void Menu()
    {
        var menu = Wire(Script<start_menu>("start_menu"));
        // Wire has to run first: it fills musicobject when that field is empty, and this line
        // needs an object there.
        menu.musicobject.AddComponent<AudioSource>().Play();
    }

    static void Modes()
    {
        Wire(Script<modes>("modes"));
        Wire(Script<sound>("sound"));
        // Showad is added without Wire, so its public fields keep their own initial values.
        Script<Showad>("Showad");
    }

    static void Level()
    {
        // The bus gets a Collider, so Engine.Touch can pair it with the stop triggers, the coins
        // and the walker.
        var bus = Solid("bus", "khan");
        var player = bus.AddComponent<playerbus>();
        player.bus = bus.AddComponent<Rigidbody>();
        player.character = Many<Animator>("character", 14);
        player.cam = Many<Camera>("cam", 6);
        // The bus, animators and cameras are set before Wire, which leaves any non-null field
        // alone. A float such as startime is never null, so Wire would not change it in any case.
        player.startime = 300;
        Wire(player);
        Wire(bus.AddComponent<coinScript>());
        // This reads the trigger groups that Wire has just filled. If it ran before Wire, groups
        // would hold nulls and reading their transform would throw.
        var groups = new[] { player.park_triggers, player.park_triggers2, player.park_triggers3, player.park_triggers4, player.park_triggers5 };
        for (int i = 0; i < groups.Length; i++)
            foreach (var tag in Stops[i]) Solid(tag, tag).transform.SetParent(groups[i].transform);
        // This makes coin1 to coin3, all tagged "coine1", each with a spin speed of 90.
        for (int i = 1; i <= 3; i++) Solid("coin" + i, "coine1").AddComponent<CoinScript>().speed = 90;
        Script<Text>("points").gameObject.AddComponent<PointShow>();
        Solid("walker", "Untagged").AddComponent<destroy>();
        Solid("stopman", "stopman");
        Wire(Script<on>("on"));
    }

    /// <summary>
    /// The new GameObject adds itself to Engine.objects, so it belongs to whichever scene is
    /// loading.
    /// </summary>
    static T Script<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Names are numbered from 0, so Many&lt;Camera&gt;("cam", 6) gives cam0 to cam5.
    /// </summary>
    static T[] Many<T>(string name, int count) where T : Component, new() =>
        Enumerable.Range(0, count).Select(i => Script<T>(name + i)).ToArray();

    static GameObject Solid(string name, string tag)
    {
        var solid = new GameObject(name) { tag = tag };
        solid.AddComponent<Collider>();
        return solid;
    }

    /// <summary>Sets each public field still empty to an object of its own, named after it.</summary>
    static T Wire<T>(T script) where T : Component
    {
        // Only public instance fields declared on T, the static type, are read. A value-type field
        // comes back boxed and never null, so it is left as it is. A field that Make cannot build
        // is set to null again.
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (field.GetValue(script) == null) field.SetValue(script, Make(field.FieldType, field.Name));
        return script;
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(GameObject)) return new GameObject(name);
        // A component gets a fresh GameObject named after the field, and that object also joins
        // the scene.
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        // Any other type, such as a string or an array, gets null.
        if (!typeof(Object).IsAssignableFrom(type)) return null;
        // Assets such as textures, clips and skins are made with their parameterless constructor.
        // They are not GameObjects, so they never enter the scene's object list.
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        if (asset is GUISkin skin)
            skin.customStyles = Enumerable.Range(0, 48).Select(i => new GUIStyle { name = i.ToString() }).ToArray();
        return asset;
    }
}
