// Stand-in for the game engine's legacy networking and its master server (not the engine itself),
// in-process: the master server's room list lives in a file that player processes share, and
// nothing else crosses between processes. RPCs run on this peer only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RPCMode { Others, All, AllBuffered }

    public enum MasterServerEvent { HostListReceived }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public class NetworkView : Behaviour
    {
        /// <summary>Every object here was created by this process, so this peer owns it.</summary>
        public bool isMine => true;

        /// <summary>Calls the [RPC] method of that name on this object's scripts, here for All and
        /// AllBuffered (this peer is one of all); for Others no peer is here to run it.</summary>
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.Others) return;
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(b.GetType(), name);
                if (m != null && m.IsDefined(typeof(RPC)) && m.GetParameters().Length == args.Length)
                    Engine.Send(b, name, args);
            }
        }
    }

    public class HostData
    {
        public string gameType;
        public string gameName;
        internal int owner;
    }

    public static class Network
    {
        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }

        public static bool HavePublicAddress() => false;

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            isServer = true;
            Engine.SendToAll("OnServerInitialized");
        }

        public static void Connect(HostData host)
        {
            isClient = true;
            Engine.SendToAll("OnConnectedToServer");
        }

        public static void Disconnect() => isServer = isClient = false;

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) =>
            Object.Instantiate(prefab, position, rotation);
    }

    /// <summary>Rooms as lines "type, name, process id" in a file (path settable, default in the temp folder).</summary>
    public static class MasterServer
    {
        public static string HostListFile = Path.Combine(Path.GetTempPath(), "masterserver-rooms.txt");
        public static int ProcessId = Environment.ProcessId;
        static HostData[] polled = new HostData[0];

        /// <summary>The rooms whose host process still runs: a host that ended leaves no room.</summary>
        static List<HostData> Read() => !File.Exists(HostListFile) ? new List<HostData>() :
            File.ReadAllLines(HostListFile).Select(l => l.Split('\t')).Where(f => f.Length == 3)
                .Select(f => new HostData { gameType = f[0], gameName = f[1], owner = int.Parse(f[2]) }).Where(h => Running(h.owner)).ToList();

        static bool Running(int processId)
        {
            try { using (System.Diagnostics.Process.GetProcessById(processId)) return true; }
            catch (ArgumentException) { return false; }
        }

        static void Write(IEnumerable<HostData> rooms) =>
            File.WriteAllLines(HostListFile, rooms.Select(h => $"{h.gameType}\t{h.gameName}\t{h.owner}"));

        public static void RegisterHost(string gameTypeName, string gameName) =>
            Write(Read().Where(h => h.owner != ProcessId)
                .Append(new HostData { gameType = gameTypeName, gameName = gameName, owner = ProcessId }));

        public static void UnregisterHost() => Write(Read().Where(h => h.owner != ProcessId));
        /// <summary>Reads the rooms of that game and tells every script that the list came back.</summary>
        public static void RequestHostList(string gameTypeName)
        {
            polled = Read().Where(h => h.gameType == gameTypeName).ToArray();
            Engine.SendToAll("OnMasterServerEvent", MasterServerEvent.HostListReceived);
        }
        public static HostData[] PollHostList() => polled;
        public static void ClearHostList() => polled = new HostData[0];
    }
}
