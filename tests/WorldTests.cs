/*
 * Exercises the props and scripts that fill the levels. These are the item spawner and its items,
 * skeletons and launched bodies, spline walkers and the decorator, scrolling backgrounds, a cloud,
 * a screen fade, the authors window with its achievement, the studio link and the click logger.
 * Achievements(true) comes first in the tests that read achievements through SteamUserStats. The
 * console is swapped for a StringWriter only around the click so its output can be read.
 */
using System;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Items and bodies, walkers and decorator, background, authors, link and click log.
public class WorldTests : GameTest
{
    [Fact]
    public void ItemsSpawnAtEachPointLeaveTheBandAndCry()
    {
        var gen = Make("Generator", typeof(GeneratorItems)).GetComponent<GeneratorItems>();
        gen.prefab = Make("Item", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(ItemsEngine), typeof(AudioSource));
        (gen.prefab.GetComponent<ItemsEngine>().isUtka, gen.prefab.GetComponent<ItemsEngine>().soundOy) = (true, new[] { new AudioClip("quack") });
        gen.prefab.tag = "Item";
        gen.Items = Sprites(3);
        gen.PositionsStartItems = new[] { Make("P1").transform, Make("P2").transform };
        gen.PositionsStartItems[1].position = new Vector3(5, 0);
        (gen.TimeStart, gen.TimeReal) = (new float[2], new float[2]);
        Engine.Run(1.6f);
        // The prefab also carries the Item tag, so Skip(1) drops the first match and the checks
        // run on the rest.
        var items = GameObject.FindGameObjectsWithTag("Item").Skip(1).ToArray();
        Assert.Contains(items, i => i.transform.position.x == 5);
        // Items leave upward at 30 to 50, and each gets a polygon collider.
        Assert.All(items, i => Assert.InRange(i.GetComponent<Rigidbody2D>().velocity.y, 30, 50));
        Assert.All(items, i => Assert.NotNull(i.GetComponent<PolygonCollider2D>()));

        var high = Make("High", typeof(ItemDetroyInGame));
        // An item at height 11.5 is destroyed within a frame, while one at the origin remains.
        high.transform.position = new Vector3(0, 11.5f);
        var kept = Make("Kept", typeof(ItemDetroyInGame));
        Engine.Frame();
        Assert.False(high);
        Assert.True(kept);

        Achievements(true);
        var duck = items[0];
        var wall = Make("Wall");
        wall.tag = "Stena";
        // A hit of 100 makes no sound, and each hit of 101 quacks once. Nineteen such hits give 19
        // sounds but no achievement, and the twentieth grants Anatidaefobiya. No other item or the
        // prefab plays anything.
        Hit(duck, wall, 100);
        for (int i = 0; i < 19; i++) Hit(duck, wall, 101);
        SteamUserStats.GetAchievement("Anatidaefobiya", out bool given);
        Assert.False(given);
        Assert.Equal(19, duck.GetComponent<AudioSource>().played.Count);
        Assert.Empty(items[1].GetComponent<AudioSource>().played.Concat(gen.prefab.GetComponent<AudioSource>().played));
        Hit(duck, wall, 101);
        SteamUserStats.GetAchievement("Anatidaefobiya", out given);
        Assert.True(given);
    }

    [Fact]
    public void SkeletonsFlyUpAndBleedOnWallsAndBodiesLaunch()
    {
        var skelet = Make("Skelet", typeof(Rigidbody2D), typeof(RndScelet)).GetComponent<RndScelet>();
        skelet.GetComponent<Rigidbody2D>().mass = 2;
        skelet.Bloods = new[] { Make("Blood") };
        skelet.Bloods[0].tag = "Bloods";
        Engine.Frame();
        // With mass 2 set before the first frame, the skeleton's upward speed is expected to fall
        // between 20.5 and 50.
        Assert.InRange(skelet.GetComponent<Rigidbody2D>().velocity.y, 20.5f, 50);
        var wall = Make("Wall");
        wall.tag = "Stena";
        // Wall hits of 10 and 11 each add a blood copy, for three Bloods in total with the
        // template. The newest copy sits at (3, 4), the second contact point of its hit.
        Hit(skelet.gameObject, wall, 10, new Vector2(1, 2));
        Hit(skelet.gameObject, wall, 11, new Vector2(1, 2), new Vector2(3, 4));
        Assert.Equal(new Vector3(3, 4), GameObject.FindGameObjectsWithTag("Bloods").Last().transform.position);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bloods").Length);

        var body = Make("Body", typeof(Rigidbody2D), typeof(ForceGG)).GetComponent<ForceGG>();
        (body.isForce, body.yForce) = (true, 500);
        Engine.Frame();
        Assert.Equal(new Vector2(1000, 500), body.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void WalkersGoOnceLoopAndPingPongAndTheDecoratorPlacesItsItems()
    {
        var spline = Make("Spline", typeof(BezierSpline)).GetComponent<BezierSpline>();
        spline.points = new[] { new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0), new Vector3(3, 0) };
        var walkers = new[] { SplineWalkerMode.Once, SplineWalkerMode.Loop, SplineWalkerMode.PingPong }.Select(mode =>
        {
            var w = Make("Walker", typeof(SplineWalker)).GetComponent<SplineWalker>();
            (w.spline, w.duration, w.mode, w.lookForward) = (spline, 1, mode, true);
            return w.transform;
        }).ToArray();
        // After 1.2 seconds with a duration of 1: Once stops at the end (x 3), Loop wraps to 0.2
        // of the way (x 0.6), and PingPong turns at the end and is back at 0.8 (x 2.4).
        // lookForward turns the Once walker's forward axis along +x.
        Engine.Run(1.2f);
        Assert.Equal(new[] { 3f, 0.6f, 2.4f }, walkers.Select(w => MathF.Round(w.position.x, 1)).ToArray());
        Assert.True((walkers[0].rotation * new Vector3(0, 0, 1) - new Vector3(1, 0)).magnitude < 1e-4f);

        var deco = Hidden("Decorator", typeof(SplineDecorator)).GetComponent<SplineDecorator>();
        (deco.spline, deco.frequency, deco.items) = (spline, 2, new[] { Make("A").transform, Make("B").transform });
        deco.gameObject.SetActive(true);
        // Activation places frequency times item count, 2 × 2 = 4, copies as children, evenly from
        // start to end: steps of 1/3 along the curve give x 0, 1, 2, 3.
        Assert.Equal(new[] { 0f, 1, 2, 3 }, deco.transform.Cast<Transform>().Select(t => MathF.Round(t.position.x, 3)).ToArray());
    }

    [Fact]
    public void BackgroundScrollsWrapsAndRestoresACloudMovesAndTheScreenFades()
    {
        var parallax = Make("Parallax", typeof(SpriteRenderer), typeof(Parallax)).GetComponent<Parallax>();
        parallax.start = 0.1f;
        var shared = new Material();
        shared.mainTextureOffset = new Vector2(0.3f, 0.7f);
        var scroller = Make("Scroller", typeof(SpriteRenderer), typeof(OffsetScroller));
        scroller.GetComponent<SpriteRenderer>().sharedMaterial = shared;
        scroller.GetComponent<OffsetScroller>().scrollSpeed = 0.25f;
        // After 4.5 seconds the parallax offset is 2.35, which fits 0.1 plus 0.5 per second. The
        // scroller sets y to 0.25 × 4.5 = 1.125, wrapped to 0.125, and keeps x at 0.3.
        Engine.Run(4.5f);
        Assert.Equal(2.35f, parallax.GetComponent<SpriteRenderer>().material.mainTextureOffset.x, 2);
        Assert.Equal(new Vector2(0.3f, 0.125f).ToString(), shared.mainTextureOffset.ToString());
        // Disabling the scroller puts the shared material's offset back to (0.3, 0.7).
        scroller.SetActive(false);
        Assert.Equal(new Vector2(0.3f, 0.7f), shared.mainTextureOffset);

        var cloud = Make("Cloud", typeof(Animator), typeof(CloudNewPosition));
        cloud.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100, 40);
        // newPositionCloud keeps y at 40, picks x in 0 to 550 and sets the animator speed in 0.4
        // to 1.4.
        cloud.SendMessage("newPositionCloud");
        Assert.InRange(cloud.GetComponent<Animator>().speed, 0.4f, 1.4f);
        Assert.InRange(cloud.GetComponent<RectTransform>().anchoredPosition.x, 0, 550);
        Assert.Equal(40, cloud.GetComponent<RectTransform>().anchoredPosition.y);

        var screen = Make("Pomehi", typeof(Image), typeof(PomehiShow)).GetComponent<PomehiShow>();
        var image = screen.GetComponent<Image>();
        (image.color, image.raycastTarget, screen.Show, Time.timeScale) = (Color.clear, false, true, 0);
        Engine.Run(3);
        Assert.True(image.color == Color.white && image.raycastTarget && !screen.Show);
        screen.Hide = true;
        Engine.Run(3);
        Assert.True(image.color == Color.clear && !image.raycastTarget && !screen.Hide);
    }

    [Fact]
    public void AuthorsWindowTogglesAndHoldingIAfterThreeSecondsGivesButtonAmateur()
    {
        Achievements(true);
        var a = Make("Autors", typeof(iAutorsGame)).GetComponent<iAutorsGame>();
        (a.gg, a.logoGame, a.AutorWindow, a.AchiveAutor) = (Make("gg"), Make("Logo"), Hidden("Window"), Hidden("Ach"));
        // Each call toggles the window: opening hides gg and the logo, and the next call restores
        // them.
        a.OpenWindowAutors();
        Assert.True(a.AutorWindow.activeSelf && !a.gg.activeSelf && !a.logoGame.activeSelf);
        a.OpenWindowAutors();
        Assert.True(!a.AutorWindow.activeSelf && a.gg.activeSelf && a.logoGame.activeSelf);

        a.OpenWindowAutors();
        Input.SetKey(KeyCode.I, true);
        Engine.Run(2.9f);
        Assert.True(a.isOpen);
        Engine.Run(0.2f);
        SteamUserStats.GetAchievement("ButtonAmateur", out bool given);
        Assert.True(given && a.AchiveAutor.activeSelf && !a.AutorWindow.activeSelf && a.gg.activeSelf && !a.isOpen);
    }

    [Fact]
    public void StudioLinkAsksForThePageAndAClickLogsTheSelectedObject()
    {
        // The link asks the platform to open the studio page, and the test reads back the
        // requested address.
        Make("Link", typeof(LinkBEta)).GetComponent<LinkBEta>().LinkDEta();
        Assert.Equal("https://www.facebook.com/examplestudio/", Application.openedURL);

        var log = new StringWriter();
        var console = Console.Out;
        // Console output is redirected only for the click and restored before the assert reads the
        // captured text.
        Console.SetOut(log);
        Make("Sound", typeof(ButtonSound)).GetComponent<ButtonSound>().OnPointerClick(new PointerEventData { selectedObject = Make("Play") });
        Console.SetOut(console);
        Assert.Contains("clicked on Play", log.ToString());
    }
}
