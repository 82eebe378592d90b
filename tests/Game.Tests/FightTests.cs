/*
 * Drives whole offline fights through typed commands and checks their timeline: when the player's,
 * ally's and computer's fighters and the pad appear, how walking moves a hero, how a fight ends in
 * the result menu, and that a retry reloads the fight scene. Fight picks the heroes and opens the
 * scene, and each Run then advances game time, so the assertions depend on the waits before them
 * adding up. The last test walks all 37 heroes through every pad button and keeps each fighter
 * inside the arena.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FightTests : Play
{
    [Fact]
    public void FightAgainstTheComputerToAResult()
    {
        // Hero 1 for the player, hero 2 as ally, hero 19 for the computer. Waits add up: no hero
        // at 0.2 s, a hero by 0.3 s, no pad at 2.6 s, a pad by 2.9 s whose b1 turns on by 3.4 s.
        Fight(1, 19, 2);
        Run("wait 0.2");
        Assert.Null(Find<Narutoo>());
        Run("wait 0.1");
        Narutoo hero = Find<Narutoo>();
        Assert.NotNull(Find<SasukkPl>());
        TsunadEne enemy = Find<TsunadEne>();
        Assert.NotNull(enemy);
        Run("wait 2.3");
        Assert.Null(Find<Control1>());
        Run("wait 0.3");
        Control1 pad = Find<Control1>();
        Assert.NotNull(pad);
        Assert.False(pad.b1.activeInHierarchy);
        Run("wait 0.5");
        Assert.True(pad.b1.activeInHierarchy);
        Assert.False(pad.b2.activeInHierarchy);

        float x = hero.transform.position.x;
        Run("click Control1.cRight", "wait 0.5", "click Control1.cThoi");
        // Half a second of walking right must cover more than 3 units, so the walk is faster than
        // 6 units a second.
        Assert.True(hero.transform.position.x > x + 3);

        FightWithSkills("Control1");
        // FightWithSkills stops once either Mau is at or below zero; a bar of x scale 0 shows that
        // the computer's side fell.
        Assert.Equal(0, Find<HealthEne>().transform.localScale.x);
        Run("wait 1.1");
        ResultMenuFight result = Find<ResultMenuFight>();
        Assert.True(result.win.activeInHierarchy && result.thu.activeInHierarchy);
        Assert.False(result.lose.activeInHierarchy || result.thoat.activeInHierarchy);
        Assert.Null(Find<Control1>());
        Run("wait 1");
        Assert.True(result.thoat.activeInHierarchy && result.lai.activeInHierarchy);
        Run("click ResultMenuFight.Laii");
        Assert.Equal("Fightingg", SceneManager.GetActiveScene().name);
        Assert.Null(Find<Narutoo>());
    }

    [Fact]
    public void AHeroThatDiesWalkingStaysWhereItFell()
    {
        Fight(14, 19);
        Run("wait 3");
        Sasorii hero = Find<Sasorii>();
        // Walks back and forth until it falls; the pad goes with its last direction still held.
        for (int i = 0; i < 2400 && HealthPla.Mau > 0; i++)
            Run(i % 2 == 0 ? "click Control14.cLeft" : "click Control14.cRight", "wait 0.2", "click Control14.cThoi");
        Assert.Null(Find<Control14>());
        float x = hero.transform.position.x;
        Run("wait 3");
        Assert.True(hero.chet && Find<ResultMenuFight>().lose.activeInHierarchy);
        // The x taken when the pad left must hold through 3 more seconds.
        Assert.Equal(x, hero.transform.position.x);
    }

    [Fact]
    public void WithNoPickOfOwnTheOthersFightAndNothingThrows()
    {
        Run("scene ChonHero", "click ChonHero2.con 19", "click MenuMode.VS1", "wait 3");
        Assert.NotNull(Find<TsunadEne>());
        Run("scene ChonHero", "click MenuMode.LocalMui", "wait 3");
        Assert.NotNull(Find<KisameEn>());
        Assert.DoesNotContain(Engine.Errors, e => !e.StackTrace.Contains("CameraMove"));
    }

    [Fact]
    public void ComputerOpponentMovesAndAttacksOnItsOwn()
    {
        Fight(1, 19);
        bool attacked = false;
        for (int i = 0; i < 20 && !attacked; i++)
        {
            Run("wait 0.5");
            attacked = Find<TsunadEne>().att;
        }
        // The computer's x must differ from 5 after the waits, so it has moved from there.
        Assert.NotEqual(5f, Find<TsunadEne>().transform.position.x);
        Assert.True(attacked);
    }

    [Fact]
    public void EveryHeroSpawnsInEachFormAndTakesEachPadButton()
    {
        for (int k = 1; k <= 37; k++)
        {
            // k % 37 + 1 picks the next hero as ally and wraps, so k = 37 takes hero 1; the ally's
            // row below is Heroes[k % 37] because the rows count from zero.
            Fight(k, k, k % 37 + 1);
            // 2.8 s lets the fighters and the pad appear; 8 more seconds let every cooldown fill
            // before PressEach.
            Run("wait 2.8", "wait 8"); // every cooldown full
            string[] hero = Scenes.Heroes[k - 1];
            Assert.NotNull(FirstOf(hero[Scenes.Player]));
            Assert.NotNull(FirstOf(Scenes.Heroes[k % 37][Scenes.Ally]));
            Assert.NotNull(FirstOf(hero[Scenes.Opponent]));
            PressEach("Control" + k);
            AssertInArena();
            Assert.DoesNotContain("error", Output.ToString());
        }
        // CameraMove looks for the "pla" fighter before the first one has spawned.
        Assert.DoesNotContain(Engine.Errors, e => !e.StackTrace.Contains("CameraMove"));
    }

    /// <summary>
    /// Returns the first component, over the live objects, of the type that Scenes.Script gives for
    /// that name, or null.
    /// </summary>
    static Object FirstOf(string type) => Engine.Live().Select(g => g.GetComponent(Scenes.Script(type))).FirstOrDefault(c => c != null);
}
