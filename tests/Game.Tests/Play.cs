using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player's commands on a fresh in-memory save, as a new user would type them.</summary>
public abstract class Play
{
    protected readonly StringWriter Output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.Open(null);
        Random.InitState(1);
        Engine.Errors.Clear();
        Program.Start(Output);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line, Output);
    }

    /// <summary>Picks hero k for the player (and m as ally) and o for the computer, then opens the fight.</summary>
    protected void Fight(int k, int o, int m = 0)
    {
        Run("scene ChonHero", "wait 0.05", "click ChonHero1.con" + k);
        if (m != 0) Run("click ChonHero1.con" + m);
        Run("click ChonHero2.con " + o, "click MenuMode.VS1");
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static readonly string[] Buttons = { "cLeft", "cRight", "cThoi", "dJumpp", "eAttackkkk", "fHoi", "gThoiHoi", "hSkill1", "iSkill2", "kSkill3" };

    /// <summary>Presses each of a pad's buttons in turn, giving a skill the time to end before the next.</summary>
    protected void PressEach(string pad)
    {
        foreach (string b in Buttons) Run($"click {pad}.{b}", b.Contains("Skill") ? "wait 3" : "wait 0.3");
    }

    /// <summary>Fights with the pad's skills and attack, a quarter second apart, until a side is down
    /// (at most five minutes).</summary>
    protected void FightWithSkills(string pad)
    {
        string[] buttons = { "hSkill1", "iSkill2", "kSkill3", "eAttackkkk" };
        for (int i = 0; i < 1200 && HealthPla.Mau > 0 && HealthEne.Mau > 0; i++) Run($"click {pad}.{buttons[i % 4]}", "wait 0.25");
    }

    /// <summary>Every fighter of the scene stands between the walls and not below the ground.</summary>
    protected static void AssertInArena()
    {
        foreach (GameObject g in Engine.Live().Where(g => (g.tag == "pla" || g.tag == "ene") && g.GetComponent<Rigidbody2D>() != null))
            Assert.True(Mathf.Abs(g.transform.position.x) < 10 && g.transform.position.y > -3, $"{g.name} at {g.transform.position}");
    }
}
