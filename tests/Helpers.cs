using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        AchiveManeger.hpHero = 3;
        AchiveManeger.AchiveTime = 0;
    }

    // A new object holding the given components.
    protected static GameObject Make(string name, params Type[] components) => Add(new GameObject(name), components);

    // An object that starts hidden: its scripts wake when it is shown.
    protected static GameObject Hidden(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return Add(go, components);
    }

    static GameObject Add(GameObject go, Type[] components)
    {
        foreach (var t in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        return go;
    }

    // An Instrument: the tools the player throws.
    protected static GameObject Tool(string name = "Tool")
    {
        var tool = Make(name, typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(SpriteRenderer));
        tool.tag = "Instrument";
        return tool;
    }

    // Every localized text reads as its own name.
    protected static void Texts()
    {
        foreach (var f in typeof(LangManager).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            f.SetValue(null, f.Name);
    }

    protected static Sprite[] Sprites(int n, string name = "sp") => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

    // "InterfaceAchive" with its AchiveManeger, popup and 17 icons; Steam up when asked.
    protected static AchiveManeger Achievements(bool steam)
    {
        if (steam) Make("Steam", typeof(SteamManager));
        var manager = Make("InterfaceAchive", typeof(AchiveManeger)).GetComponent<AchiveManeger>();
        var popup = Hidden("Plashka", typeof(Text), typeof(Image));
        manager.AchivePlashka = popup;
        manager.TextAchive = popup.GetComponent<Text>();
        manager.ICOAchive = popup.GetComponent<Image>();
        manager.spICOachive = Sprites(17);
        return manager;
    }

    // The floor "Luk" with its crack sprites, started.
    protected static FlorDestroy Floor(int sprites)
    {
        var floor = Make("Luk", typeof(FlorDestroy), typeof(AudioSource), typeof(BoxCollider2D), typeof(SpriteRenderer)).GetComponent<FlorDestroy>();
        floor.Sram = floor.GetComponent<SpriteRenderer>();
        floor.ShramFlor = Sprites(sprites);
        floor.DestroeFlor = Hidden("Broken");
        floor.collisionBox = Make("Box");
        floor.UI_Ok = Make("UI_Ok");
        Engine.Frame();
        return floor;
    }


    protected static void Hit(GameObject target, GameObject other, float speed, params Vector2[] contacts) =>
        target.SendMessage("OnCollisionEnter2D", new Collision2D(other, new Vector2(0, speed), contacts));

    protected static void Enter(GameObject target, GameObject other) =>
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
}
