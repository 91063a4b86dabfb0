// Stand-in for the host (the Unity player): starts the server stand-in, takes typed clicks, runs frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using GameCore.Common;

public static class Program
{
    public static void Main()
    {
        GameServer.Start(Conf.server_api);
        new GameObject("ActionManager").AddComponent<ActionManager>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "wait")
                Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
            else
            {
                Click(words);
                Frames(1);
            }
            PrintScreen();
        }
    }

    private static void Frames(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.05f)
        {
            // Every frame here advances by a fixed 0.05 seconds and then sleeps 50 ms, whereas the
            // Unity player measures each frame's deltaTime from the real time that has passed.
            PlayerLoop.Frame(0.05f);
            Thread.Sleep(50);
        }
    }

    private static void Click(string[] words)
    {
        int dot = words[0].LastIndexOf('.');
        var type = typeof(ActionManager).Assembly.GetTypes().First(t => t.Name == words[0].Substring(0, dot));
        var method = type.GetMethod(words[0].Substring(dot + 1));
        var args = method.GetParameters().Select((p, i) => i + 1 < words.Length ? Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        object target = method.IsStatic ? null : (object)UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType) ?? StateMachine.PanelPool.Get(type);
        Action click = () => method.Invoke(target, args);
        if (type.Namespace == "GameCore.Net")
            ActionManager.RequestClass_add(click, words[0]);
        else
            click();
    }

    private static void PrintScreen()
    {
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(label => !string.IsNullOrEmpty(label.text)))
            Console.WriteLine(PathOf(label.transform) + ": " + label.text.Replace("\n", " | "));
        foreach (var sprite in UnityEngine.Object.FindObjectsOfType<UI2DSprite>())
            Console.WriteLine(PathOf(sprite.transform) + ": sprite " + sprite.sprite2D?.name + ", material " + sprite.material?.name);
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
    }
}
