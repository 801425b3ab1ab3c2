/*
 * Builds single game objects by hand with the test helpers, wires their fields directly, and
 * checks how each one reacts to hits, trigger entries and messages. The thresholds sit just above
 * a round hit value: 100 against 101, or 200 against 201. Hard hits from plain objects such as a
 * stone or a desk are ignored. Each test ends on the state a level relies on, such as a finish
 * collider toggled, a tip shown, a sound played or an object hidden.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Keyholes and the big rock, lamp, cord and lid, server, lesson double.
public class ObjectTests : GameTest
{
    [Fact]
    public void HardHitsBreakEveryKeyholeThenTheRockLockGoesAndTheRockClosesTheFinish()
    {
        var keys = new[] { Make("Key1", typeof(KeyholeManager), typeof(SpriteRenderer), typeof(AudioSource)), Make("Key2", typeof(KeyholeManager), typeof(SpriteRenderer), typeof(AudioSource)) };
        var rock = Make("Rock", typeof(CollisionBigRock), typeof(AudioSource)).GetComponent<CollisionBigRock>();
        rock.KHM = System.Array.ConvertAll(keys, k => k.GetComponent<KeyholeManager>());
        // Each keyhole gets two sprites; it starts at HP 2, and its first counted hit shows sp1.
        foreach (var k in rock.KHM) k.spriteKeyHole = Sprites(2);
        (rock.LuckRock, rock.Tips_1, rock.Tips_4) = (Make("Lock"), Hidden("T1"), Hidden("T4"));
        rock.anim = Make("Anim", typeof(Animator));
        // The animator is switched off so the test can see the rock turn it on.
        rock.anim.GetComponent<Animator>().enabled = false;
        rock.finish = Make("Finish").AddComponent<BoxCollider2D>();
        Engine.Frame();

        // Neither a tool at 100 nor a stone at 150 counts; only the tool hit at 101 below does.
        Hit(keys[0], Tool(), 100);
        Hit(keys[0], Make("Stone"), 150);
        Assert.Equal(2, rock.KHM[0].HPKeyHole);
        Hit(keys[0], Tool(), 101);
        Assert.Equal("sp1", keys[0].GetComponent<SpriteRenderer>().sprite.name);
        // Alternating keys gives each keyhole two more hits. The first key, already hit once, ends
        // at 0 and not below, and the second goes from 2 to 0.
        for (int i = 0; i < 4; i++) Hit(keys[i % 2], Tool(), 150);
        Assert.Equal(0, rock.KHM[0].HPKeyHole);
        // The lock shows as soon as both keyholes break, and one frame later it is gone and the
        // first tip shows.
        Assert.True(rock.LuckRock.activeSelf);
        Engine.Frame();
        Assert.True(!rock.LuckRock.activeSelf && rock.Tips_1.activeSelf);

        // The two entering objects differ only in the name they were made with. Rock enables the
        // finish, while BigRock starts the animation, shows tip 4 and disables the finish again.
        Enter(rock.gameObject, Make("Rock", typeof(BoxCollider2D)));
        Assert.True(rock.finish.enabled);
        Enter(rock.gameObject, Make("BigRock", typeof(BoxCollider2D)));
        Assert.True(rock.anim.GetComponent<Animator>().enabled && rock.Tips_4.activeSelf);
        Assert.False(rock.finish.enabled);
    }

    [Fact]
    public void HardHitBreaksTheLampTheCordLightsTheFireAndTheLidBlows()
    {
        GameObject Lamp()
        {
            // The animator starts off, so a breaking hit shows as the animator switching on.
            var l = Make("Lamp", typeof(LampEngine), typeof(AudioSource), typeof(Animator), typeof(Rigidbody2D), typeof(PolygonCollider2D));
            l.GetComponent<Animator>().enabled = false;
            return l;
        }
        var lamp = Lamp();
        var wall = Make("Wall");
        wall.tag = "Stena";
        // A hit of 100 against the Stena-tagged wall does nothing; 101 breaks the lamp and freezes
        // its body.
        Hit(lamp, wall, 100);
        Assert.False(lamp.GetComponent<Animator>().enabled);
        Hit(lamp, wall, 101);
        Assert.True(lamp.GetComponent<Animator>().enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, lamp.GetComponent<Rigidbody2D>().constraints);

        var cord = Make("ActiveSnurok", typeof(ActiveShnuroEngine)).GetComponent<ActiveShnuroEngine>();
        (cord.fire, cord.Ok) = (Hidden("Fire"), Hidden("Ok"));
        var lamp2 = Lamp();
        // A breaking hit on the cord lights the fire, shows Ok, hides the cord and turns off the
        // lamp's collider.
        Hit(lamp2, cord.gameObject, 101);
        Assert.True(cord.fire.activeSelf && cord.Ok.activeSelf && !cord.gameObject.activeSelf);
        Assert.False(lamp2.GetComponent<PolygonCollider2D>().enabled);

        var boom = Make("Boom", typeof(FireBoom)).GetComponent<FireBoom>();
        boom.boomKrishka = Make("Krishka", typeof(Animator), typeof(AudioSource));
        boom.boomKrishka.GetComponent<Animator>().enabled = false;
        boom.boom = new AudioClip("boom");
        // The Boom message starts the lid's animator and plays the boom clip on the lid's own
        // audio source.
        boom.gameObject.SendMessage("Boom");
        Assert.True(boom.boomKrishka.GetComponent<Animator>().enabled);
        Assert.Same(boom.boom, boom.boomKrishka.GetComponent<AudioSource>().played[0]);

        // DeActiv and DeActive are two separate message names, one per component, and each hides
        // its object.
        lamp.SendMessage("DeActiv");
        var go = Make("Go", typeof(ActiveGO));
        go.SendMessage("DeActive");
        Assert.False(lamp.activeSelf || go.activeSelf);
    }

    [Fact]
    public void FastServerDamagesTheComputerAndPassesThroughItForOneSecond()
    {
        var computer = Make("Computer", typeof(ComputerManager), typeof(SpriteRenderer), typeof(AudioSource), typeof(PolygonCollider2D)).GetComponent<ComputerManager>();
        computer.spriteComputer = Sprites(2);
        var server = Make("Server", typeof(HardServer));
        Engine.Frame();
        // A hit of 200 on the computer and 300 on a desk are both ignored, so HP stays at 2.
        Hit(server, computer.gameObject, 200);
        Hit(server, Make("Desk"), 300);
        Assert.Equal(2, computer.HPComputer);

        // A hit of 201 drops HP, shows sp1 and makes the collider a trigger so the server passes
        // through. After a little over one second the collider is solid again.
        Hit(server, computer.gameObject, 201);
        Assert.Equal("sp1", computer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(computer.GetComponent<PolygonCollider2D>().isTrigger);
        Engine.Run(1.1f);
        Assert.False(computer.GetComponent<PolygonCollider2D>().isTrigger);
        // The next hits take HP to 0 and not below. Only two sounds play, one for each point of HP
        // lost.
        for (int i = 0; i < 3; i++) Hit(server, computer.gameObject, 201);
        Assert.Equal(0, computer.HPComputer);
        Assert.Equal(2, computer.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void HitKillsTheDoubleMovesTheLessonOnAndTheCleanerClearsUp()
    {
        Texts();
        var lesson = Make("Lesson", typeof(LesonsManeger), typeof(Text)).GetComponent<LesonsManeger>();
        lesson.TextLeson = lesson.GetComponent<Text>();
        var dub = Make("Dubler", typeof(DublerGG), typeof(SpriteRenderer), typeof(AudioSource), typeof(CircleCollider2D)).GetComponent<DublerGG>();
        (dub.Skelet, dub.LessonManeger, dub.soundOy) = (Hidden("Skelet"), lesson.gameObject, new[] { new AudioClip("oy") });
        dub.CollisionBlock = Make("Block").AddComponent<BoxCollider2D>();
        dub.CollisionBlock.enabled = false;
        Engine.Frame();
        Assert.Equal("Leson_1", lesson.TextLeson.text);

        // A stone at 50 leaves the double alone, but a tool hit of even 1 kills it.
        Hit(dub.gameObject, Make("Stone"), 50);
        Assert.True(dub.GetComponent<SpriteRenderer>().enabled);
        Hit(dub.gameObject, Tool(), 1);
        // The kill tints the double red, hides its sprite and collider, shows the skeleton,
        // enables the block, plays "oy" and moves the lesson to 2.
        Assert.Equal(Color.red, dub.GetComponent<SpriteRenderer>().color);
        Assert.False(dub.GetComponent<SpriteRenderer>().enabled || dub.GetComponent<CircleCollider2D>().enabled);
        Assert.True(dub.Skelet.activeSelf && dub.CollisionBlock.enabled);
        Assert.Equal("oy", dub.GetComponent<AudioSource>().played[0].name);
        Assert.Equal("Leson_2", lesson.TextLeson.text);
        // Eight more deaths from lesson 2 would reach 10, but the text reads Leson_8, so the
        // lesson number stops at 8.
        for (int i = 0; i < 8; i++) lesson.DieDubler();
        Assert.Equal("Leson_8", lesson.TextLeson.text);

        var blood = Make("Blood");
        blood.tag = "Bloods";
        // The cleaner message removes the Bloods-tagged object, which reads false after a frame,
        // and puts the double, skeleton and block away.
        dub.gameObject.SendMessage("cleaner");
        Engine.Frame();
        Assert.False(blood);
        Assert.False(dub.CollisionBlock.enabled || dub.Skelet.activeSelf || dub.gameObject.activeSelf);
    }
}
