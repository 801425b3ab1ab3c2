/*
 * Builds the machine and the grave from named objects and drives them with trigger entries,
 * collision messages and runs of game time. Items in the machine's trigger plus a hand hit on the
 * wake object give, 6.1 s later, a result set by the items. Shovel hits on the grave and flowers
 * on Gilbert pick monologue lines, hints and endings.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The zombie machine and the grave.
public class MachineTests : GameTest
{
    /// <summary>
    /// LightZ sits at (7, 7) so the spawn point can be checked; one Robo object fills both the robo
    /// and yellow zombie slots, and the hints, blood, light and boom start hidden.
    /// </summary>
    Zombinator Machine()
    {
        Achievements(true);
        var z = Make("Zombinator", typeof(Zombinator), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<Zombinator>();
        z.ZomNator = Make("Wake", typeof(ZombinatorWake), typeof(Animator)).GetComponent<ZombinatorWake>();
        z.Krishka = Make("Krishka").AddComponent<Animator>();
        (z.Blood, z.LightZ, z.Boom, z.tips_1, z.tips_2, z.tips_3) = (Hidden("Blood"), Hidden("Light"), Hidden("Boom"), Hidden("T1"), Hidden("T2"), Hidden("T3"));
        z.LightZ.transform.position = new Vector3(7, 7);
        z.BoxCol = z.GetComponent<BoxCollider2D>();
        z.instRatRur = Make("Krysokur");
        z.instRatRur.tag = "Creature";
        z.instZombie = new[] { Make("Zombie"), Make("Zombie2") };
        z.instRoboZombie = z.instYelowZombie = Make("Robo");
        return z;
    }

    void Run(Zombinator z, params string[] items)
    {
        foreach (var name in items) Enter(z.gameObject, Make(name, typeof(Rigidbody2D), typeof(BoxCollider2D)));
        // Speed 101 presses the wake button; a hit at 100 does not.
        Hit(z.ZomNator.gameObject, Make("Hand"), 101);
        Engine.Run(6.1f);
    }

    [Fact]
    public void RatAndChickenWithGenoMakeTheRatchicken()
    {
        var z = Machine();
        var rat = Make("Rat", typeof(BoxCollider2D));
        Enter(z.gameObject, rat);
        // The same rat entering twice is listed once.
        Enter(z.gameObject, rat);
        Assert.Single(z.inTriger);
        Hit(z.ZomNator.gameObject, Make("Hand"), 100);
        Assert.False(z.ZomNator.stopButton);

        Run(z, "GENO", "Kurica");
        // Objects are listed in creation order, so index 0 is the template made in Machine and
        // index 1 the copy.
        Assert.Equal(new Vector3(7, 7), GameObject.FindGameObjectsWithTag("Creature")[1].transform.position);
        SteamUserStats.GetAchievement("Krysokur", out bool given);
        Assert.True(given);
        Assert.False(rat.activeSelf || z.ZomNator.stopButton);
        Assert.Empty(z.inTriger);
    }

    [Fact]
    public void ThreeMechItemsWithoutGenoBreakTheMachineOnTheThirdTime()
    {
        var z = Machine();
        Run(z, "MechItem", "Rat");
        Assert.Equal(2, z.inTriger.Count);
        // A MechItem with a Rat leaves both in the trigger list, which is emptied by hand so each
        // later run starts with exactly three items.
        z.inTriger.Clear();
        for (int i = 1; i <= 3; i++)
        {
            Run(z, "MechItem", "MechItem", "MechItem");
            Assert.Equal(i, z.destr);
            Assert.Equal(i >= 2, z.tips_2.activeSelf);
        }
        Assert.True(z.Boom.activeSelf);
        Assert.False(z.BoxCol.enabled);
        // 0.2 s after the third breakdown the machine is destroyed and reads as false.
        Engine.Run(0.2f);
        Assert.False(z);
    }

    MogilaOpens Grave()
    {
        // Every text reads as its own name, so lines are matched by prefix; the reply arrays hold
        // only null entries.
        Texts();
        Achievements(true);
        var m = Make("Mogila", typeof(MogilaOpens), typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<MogilaOpens>();
        m.SpritMogil = Sprites(3);
        m.MonologDuh = Make("Duh").AddComponent<Text>();
        (m.MonoLog_1_text, m.ReplicsDoveriya_text, m.ReplicsUgroz_text, m.ReplicsNabor_1_text, m.ReplicsNabor_2_text) = (new string[3], new string[10], new string[10], new string[3], new string[3]);
        m.Gabr = Make("Gilbert", typeof(GilbertTombManeger), typeof(Animator));
        // Gilbert's Animator starts off so the first shovel hit can be seen switching it on.
        m.Gabr.GetComponent<Animator>().enabled = false;
        m.Gabr.GetComponent<GilbertTombManeger>().mgScr = m;
        m.Stop = Make("Stop").AddComponent<BoxCollider2D>();
        (m.tips_1, m.tips_2) = (Hidden("T1"), Hidden("T2"));
        m.scFinish = Make("Finish").AddComponent<Finish>();
        m.scFinish.LoadinNewLvl = Hidden("Loading");
        Engine.Frame();
        return m;
    }

    [Fact]
    public void ShovelBreaksTheGraveWithThreatsAfterTheOpeningAndAMixedLineAfterAFlower()
    {
        var m = Grave();
        var shovel = Make("Lopata");
        Hit(m.gameObject, shovel, 101);
        Assert.True(m.Gabr.GetComponent<Animator>().enabled);
        Engine.Run(0.7f);
        Assert.Equal("ReplicStart_1", m.MonologDuh.text);
        // A second hit lands during the opening lines; 4 s later the third opening line shows,
        // with hp_Mogil at 2 and sprite sp2.
        Hit(m.gameObject, shovel, 101);
        Engine.Run(4);
        Assert.Equal("ReplicStart_3", m.MonologDuh.text);
        Assert.Equal(2, m.hp_Mogil);
        Assert.Equal("sp2", m.GetComponent<SpriteRenderer>().sprite.name);

        Hit(m.gameObject, shovel, 101);
        Assert.StartsWith("ReplicUgroz_", m.MonologDuh.text);
        Engine.Run(0.3f);
        // A hit 0.3 s after a threat brings hp_Mogil to 1.
        Hit(m.gameObject, shovel, 101);
        Assert.Equal(1, m.hp_Mogil);
        Engine.Run(1.1f);
        Hit(m.Gabr, Make("Flower"), 101);
        Engine.Frame();
        Assert.StartsWith("Nabor_2_", m.MonologDuh.text);
        Engine.Run(1.1f);
        Hit(m.gameObject, shovel, 101);
        Assert.StartsWith("Nabor_1_", m.MonologDuh.text);
        Assert.True(m.tips_2.activeSelf);
        Assert.False(m.GetComponent<BoxCollider2D>().enabled || m.Stop.enabled);
    }

    [Fact]
    public void FlowersWinTrustAndTheTenthGivesConfidingAndTheBadEnding()
    {
        var m = Grave();
        var flower = Make("Flower");
        Hit(m.Gabr, flower, 101);
        Engine.Frame();
        Hit(m.gameObject, Make("Lopata"), 101);
        Engine.Run(1.1f);
        // A flower at speed 100 leaves shootFlower at 0.
        Hit(m.Gabr, flower, 100);
        Engine.Run(1.1f);
        Assert.Equal(0, m.shootFlower);
        for (int i = 1; i <= 10; i++)
        {
            Hit(m.Gabr, flower, 101);
            Engine.Frame();
            Assert.StartsWith("ReplicDoveriya_", m.MonologDuh.text);
            // There is no wait after the tenth flower, so its line is checked before the ending
            // checks.
            if (i < 10) Engine.Run(1.1f);
        }
        SteamUserStats.GetAchievement("Confiding", out bool given);
        Assert.True(given && m.tips_1.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FinalBad"));
    }
}
