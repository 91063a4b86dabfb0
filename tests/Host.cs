using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using GameCore.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    static Host()
    {
        new GameObject("ActionManager").AddComponent<ActionManager>();
    }

    public static void Frames(float seconds, float deltaTime = 0.05f)
    {
        for (float time = 0; time < seconds; time += deltaTime)
            PlayerLoop.Frame(deltaTime);
    }

    public static string FreeAddress()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://127.0.0.1:" + port;
    }
}
