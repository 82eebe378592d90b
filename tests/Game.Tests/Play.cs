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
        Engine.Errors.Clear();
        Program.Start(Output);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line, Output);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
}
