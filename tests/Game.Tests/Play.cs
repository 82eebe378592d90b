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
}
