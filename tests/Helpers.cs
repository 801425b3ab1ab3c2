using System;
using System.Linq;
using UnityEngine;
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
    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var t in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        return go;
    }

    protected static Sprite[] Sprites(int n, string name = "sp") => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

    protected static void Hit(GameObject target, GameObject other, float speed, params Vector2[] contacts) =>
        target.SendMessage("OnCollisionEnter2D", new Collision2D(other, new Vector2(0, speed), contacts));

    protected static void Enter(GameObject target, GameObject other) =>
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
}
