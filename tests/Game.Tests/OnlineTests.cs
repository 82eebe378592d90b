/*
 * Tests the online flow with one process standing in for both players: a room list kept in a
 * temporary file, a host that picks a hero and names a room, and a joiner made by giving
 * MasterServer a different process id. The constructor and Dispose set and restore that shared
 * static state, so each test starts without a connection. The tests check where host and joiner
 * stand, when their pads appear, who removes a room on leaving, that rooms of ended processes are
 * not offered, and that every hero spawns and takes each pad button on both sides.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests : Play, IDisposable
{
    /// <summary>
    /// A fresh temporary file for the room list, given to MasterServer in the constructor and
    /// deleted in Dispose.
    /// </summary>
    readonly string rooms = Path.GetTempFileName();
    /// <summary>
    /// Saved so that Dispose can set the real process id back after tests change it.
    /// </summary>
    readonly int self = MasterServer.ProcessId;

    public OnlineTests()
    {
        MasterServer.HostListFile = rooms;
        Network.Disconnect();
    }

    public void Dispose()
    {
        Network.Disconnect();
        MasterServer.ProcessId = self;
        File.Delete(rooms);
    }

    /// <summary>Picks hero k and hosts a room of that name.</summary>
    void Host(int k, string room)
    {
        // The hero is picked before the Online scene opens; the room name is typed into TenRoom
        // before StartServer is pressed.
        Run("scene ChonHero", "click ChonHero1.con" + k, "scene Online", "text TenRoom " + room, "wait 0.05",
            "click NetworkManager.StartServer");
    }

    /// <summary>As a second player process would: a new process id, not hosting, lists the rooms and joins one.</summary>
    void Join(string room)
    {
        Network.Disconnect();
        // A different process id makes this process appear to MasterServer as a second player
        // rather than the host.
        MasterServer.ProcessId = self + 1;
        // "gui" presses the room's button in the immediate-mode list; the output then holds
        // "pressed" plus the name, or "error: no button" plus the name.
        Run("scene Online", "click NetworkManager.RefreshHostList", "wait 0.05", "gui " + room);
    }

    [Fact]
    public void HostAndJoinWithNoPickSpawnNoHeroAndThrowNothing()
    {
        Run("scene ChonHero", "scene Online", "text TenRoom phong5", "wait 0.05", "click NetworkManager.StartServer", "wait 2.1");
        Assert.True(Network.isServer);
        Join("phong5");
        Run("wait 2.1");
        Assert.True(Network.isClient);
        Assert.DoesNotContain(Engine.Live(), g => g.tag == "pla" || g.tag == "ene");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HostListJoinAndLeave()
    {
        Run("scene Online", "click NetworkManager.StartServer", "wait 0.05");
        // Without a hero picked, StartServer neither hosts nor writes a room.
        Assert.False(Network.isServer);
        Assert.Empty(File.ReadAllText(rooms));

        Host(26, "phong1");
        Assert.True(Network.isServer);
        Assert.False(Find<NetworkManager>().Can.activeInHierarchy);
        GaraHo host = Find<GaraHo>();
        // The host's fighter stands at x -5 and the joiner's at x 5.
        Assert.Equal(-5f, host.transform.position.x);
        Run("wait 1.9");
        // The host's pad is absent at 1.95 s and present by 2.15 s.
        Assert.Null(Find<DK26>());
        Run("wait 0.2");
        Assert.NotNull(Find<DK26>());

        Join("phong1");
        Assert.Contains("pressed phong1", Output.ToString());
        Assert.True(Network.isClient);
        Assert.Equal(5f, Find<GaraJo>().transform.position.x);
        Run("wait 2.1");
        Assert.NotNull(Find<DK26_26>());
        Run("click NetworkManager.DIS");
        // While the id is still the joiner's, leaving keeps the room listed; only the host leaving
        // removes it.
        Assert.Contains("phong1", File.ReadAllText(rooms));

        MasterServer.ProcessId = self;
        Run("click NetworkManager.DIS");
        Assert.False(Network.isServer || Network.isClient);
        Assert.DoesNotContain("phong1", File.ReadAllText(rooms));

        // A host whose process has ended leaves no room to join.
        using (Process ended = Process.Start("true"))
        {
            ended.WaitForExit();
            MasterServer.ProcessId = ended.Id;
        }
        Host(26, "phong3");
        Assert.Contains("phong3", File.ReadAllText(rooms));
        Join("phong3");
        Assert.Contains("error: no button phong3", Output.ToString());

        // A refresh that found no room does not stop the next one from listing a new room.
        MasterServer.ProcessId = self;
        // Registers a room directly under the real id, after a refresh that listed nothing.
        MasterServer.RegisterHost("Naturo", "phong4");
        MasterServer.ProcessId = self + 1;
        Run("click NetworkManager.RefreshHostList", "wait 0.05", "gui phong4");
        Assert.Contains("pressed phong4", Output.ToString());
    }

    [Fact]
    public void OnlineSkillSpawnsThroughItsRpcAndTheBarFollowsHealth()
    {
        Host(26, "phong2");
        Run("wait 2.1", "click DK26.hSkill1", "wait 0.3");
        GaraHo hero = Find<GaraHo>();
        Assert.True(hero.sk1);
        Assert.Contains(Engine.Live(), g => g.name == hero.Cat.name && g.tag == "danh");
        hero.mau = 25;
        Run("wait 0.05");
        // With mau set to 25, the bar tagged Mau is expected at 0.25 (to three decimal places),
        // which assumes mau over 100.
        Assert.Equal(0.25f, GameObject.FindGameObjectWithTag("Mau").transform.localScale.x, 3);
    }

    [Fact]
    public void EveryOnlineHeroSpawnsOnBothSidesAndTakesEachPadButton()
    {
        for (int k = 1; k <= 37; k++)
        {
            string[] pads = Scenes.Pads(k);
            Host(k, "r" + k);
            // With no opponent in this process, the host's cooldowns fill only while charging.
            Run("wait 2.1", $"click {pads[1]}.fHoi", "wait 4", $"click {pads[1]}.gThoiHoi");
            PressEach(pads[1]);
            AssertInArena();
            Join("r" + k);
            Run("wait 2.1", "wait 8");
            PressEach(pads[2]);
            AssertInArena();
            Assert.NotNull(Engine.Live().FirstOrDefault(g => g.name == Scenes.Heroes[k - 1][Scenes.Joiner]));
            // The host's id again, so DIS closes the room before the next hero.
            MasterServer.ProcessId = self;
            Run("click NetworkManager.DIS");
            Assert.DoesNotContain("error", Output.ToString());
        }
        Assert.Empty(Engine.Errors);
    }
}
