/*
 * Builds each level puzzle by hand and follows its chain of effects. Many of the chains end on the
 * same breakable floor, so the floor's HP is the shared measure of progress. Floor(n) makes that
 * floor with HP n, and the scanner test later finds it by the name Luk. State is driven by hits
 * with a speed value, trigger entries and exits, mouse input and direct calls. The checks then
 * read sprite names, active flags, collider states and Time.timeScale.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level puzzles: floor, valve, scanner and terminal, generator, splitter.
public class PuzzleTests : GameTest
{
    [Fact]
    public void FastToolCracksTheFloorAndTheHitPastTheFirstSpriteBreaksIt()
    {
        // The floor starts at HP 2, and its Ok tip starts hidden.
        var floor = Floor(2);
        Assert.False(floor.UI_Ok.activeSelf);
        var tool = Tool();
        // A tool at 20 and a stone at 50 leave HP at 2; a tool at 21 counts.
        Hit(floor.gameObject, tool, 20);
        Hit(floor.gameObject, Make("Stone"), 50);
        Assert.Equal(2, floor.hpFlor);

        // The counted hit shows sp1, retags the tool None and throws it upward.
        Hit(floor.gameObject, tool, 21);
        Assert.Equal("sp1", floor.Sram.sprite.name);
        Assert.Equal("None", tool.tag);
        Assert.True(tool.GetComponent<Rigidbody2D>().velocity.y > 0);
        // Each DestrFloor call steps the floor down. The first shows sp0 and keeps the broken
        // floor hidden. The second hides the sprite, shows the Ok tip and the broken floor, and
        // turns off both colliders.
        floor.DestrFloor();
        Assert.Equal("sp0", floor.Sram.sprite.name);
        Assert.False(floor.DestroeFlor.activeSelf);

        floor.DestrFloor();
        Assert.False(floor.Sram.enabled);
        Assert.True(floor.UI_Ok.activeSelf && floor.DestroeFlor.activeSelf);
        Assert.False(floor.GetComponent<BoxCollider2D>().enabled);
        Assert.False(floor.collisionBox.activeSelf);
    }

    [Fact]
    public void ValveTakesTheToolAndHitsTheFloor()
    {
        // The valve's catch costs the floor one HP, taking it from 3 to 2.
        var floor = Floor(3);
        var manager = Make("ManagerGame", typeof(Maneger)).GetComponent<Maneger>();
        var valve = Make("Ventil", typeof(ActiveVentili), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<ActiveVentili>();
        valve.transform.position = new Vector3(4, 2);
        valve.Ok_Tips = Hidden("Ok");
        var tool = Tool();
        // The manager's TargetGO holds the tool, and the valve must clear it on catching.
        manager.TargetGO = tool;
        // Entering the valve snaps the tool to (4, 2), freezes its position, disables its
        // collider, retags it None, shows the Ok tip and turns off the valve's own collider.
        Enter(valve.gameObject, tool);

        Assert.Equal(new Vector3(4, 2), tool.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezePosition, tool.GetComponent<Rigidbody2D>().constraints);
        Assert.False(tool.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal("None", tool.tag);
        Assert.Equal(2, floor.hpFlor);
        Assert.Null(manager.TargetGO);
        Assert.True(valve.Ok_Tips.activeSelf);
        Assert.False(valve.GetComponent<BoxCollider2D>().enabled);
    }

    /// <summary>
    /// Shared scanner setup: a floor at HP 5, a manager in stasis, the scanner's five sprites, a
    /// terminal at (10, 10) with its collider off, five digit texts and one box holding a list,
    /// followed by one frame.
    /// </summary>
    HandScaner Scanner()
    {
        Floor(5);
        Make("ManagerGame", typeof(Maneger)).GetComponent<Maneger>().stasis = true;
        var s = Make("Scaner", typeof(HandScaner), typeof(SpriteRenderer), typeof(AudioSource)).GetComponent<HandScaner>();
        (s.OnScaner, s.OffScaner, s.errorScaner, s.Terminal_Ready, s.Terminal_Open) = (new Sprite("on"), new Sprite("off"), new Sprite("error"), new Sprite("ready"), new Sprite("open"));
        s.Terminal = Make("Terminal", typeof(SpriteRenderer), typeof(PolygonCollider2D));
        s.Terminal.GetComponent<PolygonCollider2D>().enabled = false;
        // (10, 10) is also the mouse position used for the clicks on the terminal in the test.
        s.Terminal.transform.position = new Vector3(10, 10);
        s.PokazText = new Text[5];
        for (int i = 0; i < 5; i++) s.PokazText[i] = Make("Digit").AddComponent<Text>();
        var box = Make("Box", typeof(DestroysBox), typeof(SpriteRenderer), typeof(AudioSource)).GetComponent<DestroysBox>();
        box.openBox = new Sprite("openBox");
        box.ListInBox = Make("List", typeof(SpriteRenderer), typeof(PolygonCollider2D));
        s.OpensBoxs = new[] { box.gameObject };
        (s.InterfaceTerminal, s.isOpensBoxs, s.isScaner, s.isPassword) = (Hidden("Panel"), Hidden("Boxes"), Hidden("Scaner"), Hidden("Password"));
        Engine.Frame();
        return s;
    }

    [Fact]
    public void HandActivatesTheScannerBoxesAndTheCodeOpenTheTerminal()
    {
        var s = Scanner();
        var floor = GameObject.Find("Luk").GetComponent<FlorDestroy>();
        var stone = Tool("Stone");
        // A stone in the scanner only shows the error sprite, and its exit returns the scanner to
        // off.
        Enter(s.gameObject, stone);
        Assert.Equal("error", s.GetComponent<SpriteRenderer>().sprite.name);
        s.gameObject.SendMessage("OnTriggerExit2D", stone.GetComponent<Collider2D>());
        Assert.Equal("off", s.GetComponent<SpriteRenderer>().sprite.name);

        // Clicking the terminal before a hand has been scanned does not open the panel.
        Input.mousePosition = new Vector3(10, 10);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Assert.False(s.InterfaceTerminal.activeSelf);

        // The hand entering freezes it, switches the scanner to on and the terminal to ready, sets
        // Activated and its tip, and takes the floor from 5 to 4.
        var hand = Tool("HAND");
        Enter(s.gameObject, hand);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, hand.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal("on", s.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("ready", s.Terminal.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(s.Activated && s.isScaner.activeSelf);
        Assert.Equal(4, floor.hpFlor);

        var box = s.OpensBoxs[0].GetComponent<DestroysBox>();
        // The box opens at 11 but not at 10, and opening shows the list inside.
        Hit(box.gameObject, Tool(), 10);
        Assert.False(box.isOpen);
        Hit(box.gameObject, Tool(), 11);
        Assert.True(box.isOpen && box.ListInBox.GetComponent<SpriteRenderer>().enabled);
        // The button is released and pressed again so the frames see a fresh click. After two
        // frames the boxes tip shows, the floor goes from 4 to 3, the panel opens, time stops and
        // the terminal turns green.
        Input.SetMouseButton(0, false);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Engine.Frame();
        Assert.True(s.isOpensBoxs.activeSelf);
        Assert.Equal(3, floor.hpFlor);
        Assert.True(s.InterfaceTerminal.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Color.green, s.Terminal.GetComponent<SpriteRenderer>().color);

        // Entering 4, 5, 8, 1, 2 one key at a time resumes time at half speed, sets isFinish and
        // its tip, closes the panel, shows the open sprite and takes the floor to 2.
        foreach (var key in "45812") s.EnterPassword(key.ToString());
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(s.isFinish && s.isPassword.activeSelf && !s.InterfaceTerminal.activeSelf);
        Assert.Equal("open", s.Terminal.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, floor.hpFlor);
    }

    [Fact]
    public void SixthWrongKeyClearsTheEntryAndClosingThePanelResumes()
    {
        var s = Scanner();
        // Five keys fill the five digit texts in order. A sixth key clears the stored entry and
        // every digit instead of being dropped.
        foreach (var key in "12345") s.EnterPassword(key.ToString());
        Assert.Equal("12345", string.Concat(System.Array.ConvertAll(s.PokazText, t => t.text)));
        s.EnterPassword("6");
        Assert.Equal("", s.textParol);
        Assert.All(s.PokazText, t => Assert.Equal("", t.text));

        // closePanel resumes time at 0.5, not 1, and hides the panel.
        Time.timeScale = 0;
        s.InterfaceTerminal.SetActive(true);
        s.closePanel();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(s.InterfaceTerminal.activeSelf);
    }

    [Fact]
    public void FuelledGeneratorPluggedIntoTheSocketPowersTheLightsAndSendsTheBats()
    {
        var g = Make("Generator", typeof(GeneratorActive), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(AudioSource)).GetComponent<GeneratorActive>();
        g.bats = new[] { Make("Bat", typeof(Animator)) };
        (g.offLight, g.onLight, g.tok, g.ok_Oil, g.ok_Generator) = (Make("Off"), Hidden("On"), Hidden("Tok"), Hidden("OkOil"), Hidden("OkGen"));
        g.FlyBat = Make("FlyBat", typeof(Animator));
        g.FlyBat.GetComponent<Animator>().enabled = false;
        var socket = Make("Vilka", typeof(BoxCollider2D));
        socket.transform.position = new Vector3(3, 4);
        Engine.Frame();
        // After the first frame the bat's animator speed is expected to be random in 0.3 to 1 and
        // the generator to be a trigger. A socket entry before fuel does nothing.
        Assert.InRange(g.bats[0].GetComponent<Animator>().speed, 0.3f, 1);
        Assert.True(g.GetComponent<PolygonCollider2D>().isTrigger);
        Enter(g.gameObject, socket);
        Assert.False(g.tok.activeSelf);

        var oil = Tool();
        // Any tool entering counts as fuel: the generator becomes solid and unfrozen, and the tool
        // is retagged None.
        Enter(g.gameObject, oil);
        Assert.True(g.isGenerator && g.ok_Oil.activeSelf);
        Assert.False(g.GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Equal(RigidbodyConstraints2D.None, g.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal("None", oil.tag);

        // Once fuelled, the socket entry snaps the generator to (3, 4), freezes it, shows the
        // current and both Ok tips, swaps the lights and starts the bats at speed 1.
        Enter(g.gameObject, socket);
        Assert.Equal(new Vector3(3, 4), g.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, g.GetComponent<Rigidbody2D>().constraints);
        Assert.True(g.tok.activeSelf && g.ok_Generator.activeSelf && g.onLight.activeSelf && !g.offLight.activeSelf);
        Assert.True(g.bats[0].GetComponent<Animator>().GetBool("ToFly"));
        Assert.Equal(1, g.bats[0].GetComponent<Animator>().speed);
        Assert.True(g.FlyBat.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void SplitterFiresEachBatteryIntoTheFloorUntilTheExitOpens()
    {
        var r = Make("Rashepitel", typeof(RashepitelMeneger), typeof(BoxCollider2D), typeof(AudioSource)).GetComponent<RashepitelMeneger>();
        (r.EnergyBatareyka, r.Luch, r.Tips_1, r.Tips_2, r.Tips_3, r.Tips_4) = (Hidden("Energy"), Hidden("Luch"), Hidden("T1"), Hidden("T2"), Hidden("T3"), Hidden("T4"));
        r.Pol = Make("Pol").AddComponent<SpriteRenderer>();
        // The floor holds four hole sprites; its HP starts at 4, and each shot takes one.
        r.DyryVPolu = Sprites(4);
        r.offBatareyka = new Sprite("empty");
        r.finishCollider = Make("Finish").AddComponent<BoxCollider2D>();
        var button = Make("Button", typeof(ButtonRashepitel), typeof(Animator));
        button.GetComponent<ButtonRashepitel>().Raspmeneger = r;
        // Time stays at 0 through the whole test, and each shot still completes within the 1.4
        // seconds run after it.
        Time.timeScale = 0;

        // A press with no battery loaded fires no beam.
        Hit(button, Tool(), 150);
        Assert.False(r.Luch.activeSelf);
        for (int shot = 1; shot <= 4; shot++)
        {
            var battery = Tool();
            Enter(r.gameObject, battery);
            Assert.True(r.EnergyBatareyka.activeSelf);
            Assert.Equal(RigidbodyConstraints2D.FreezeAll, battery.GetComponent<Rigidbody2D>().constraints);
            // A second tool entering while a battery is loaded must leave the first one in place;
            // the first battery's sprite and velocity are checked after the shot.
            Enter(r.gameObject, Tool());
            Hit(button, Tool(), 100);
            Assert.False(r.Luch.activeSelf);
            // The button fires at 101 but not at 100, and firing shows the beam and sets Push.
            Hit(button, Tool(), 101);
            Assert.True(r.Luch.activeSelf && button.GetComponent<Animator>().GetBool("Push"));
            Engine.Run(1.4f);
            // After each shot, HP is 4 minus the shot number and tips 1 up to that shot show; for
            // example, shot 2 gives HP 2 and tips 1 and 2. The battery is emptied, gets its
            // collider back and is thrown up. The finish stays enabled until shot 4, and the beam
            // is off again.
            Assert.Equal(4 - shot, r.hpFlor);
            Assert.Equal(new[] { shot >= 1, shot >= 2, shot >= 3, shot >= 4 }, new[] { r.Tips_1.activeSelf, r.Tips_2.activeSelf, r.Tips_3.activeSelf, r.Tips_4.activeSelf });
            Assert.Equal("empty", battery.GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(battery.GetComponent<PolygonCollider2D>().enabled && battery.GetComponent<Rigidbody2D>().velocity.y > 0);
            Assert.Equal(shot < 4, r.finishCollider.enabled);
            Assert.False(r.Luch.activeSelf);
        }
        // After the last shot the floor shows sp0, the first of its four hole sprites.
        Assert.Equal("sp0", r.Pol.sprite.name);
    }
}
