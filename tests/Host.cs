using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using GameCore.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    static Host()
    {
        Conf.server_api = FreeAddress();
        GameServer.Start(Conf.server_api);
        new GameObject("ActionManager").AddComponent<ActionManager>();
    }

    /// <summary>
    /// Runs seconds/deltaTime frames, rounded up: Frames(11, 11) is exactly one frame and
    /// Frames(1.1f) is about 22.
    /// </summary>
    public static void Frames(float seconds, float deltaTime = 0.05f)
    {
        for (float time = 0; time < seconds; time += deltaTime)
            PlayerLoop.Frame(deltaTime);
    }

    public static void Requests()
    {
        // Queues a marker action, then runs frames until the marker has run or 2000 frames have
        // passed, and does this twice. Each frame sleeps 10 ms so answers from the server thread
        // have real time to arrive.
        for (int round = 0; round < 2; round++)
        {
            bool done = false;
            ActionManager.RequestClass_add(() => { done = true; ActionManager.is_request_wait = false; }, "done");
            for (int frame = 0; frame < 2000 && !done; frame++)
            {
                PlayerLoop.Frame(0.05f);
                Thread.Sleep(10);
            }
        }
    }

    public static string FreeAddress()
    {
        // Port 0 lets the system pick a free port, which is then released so HttpListener can bind
        // it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://127.0.0.1:" + port;
    }
}
