// Does a Unity scene's part: builds the canvas and runs the frames.
using System.Net;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a Canvas holding a BulletScreen, with a Panel under it that has three Row children and a
/// Pool child. It then steps the frame loop 100 times at 0.1 s each, printing the child texts of
/// the first three nodelist entries at every simulated second. Finally it fetches a network time
/// through a CameraFly, with web requests routed to a local proxy.
/// </summary>
public static class Program
{
    public static BulletScreen StartScene(string[] texts)
    {
        var screen = new GameObject("Canvas").AddComponent<BulletScreen>();
        screen.list = texts.ToList();
        var panel = new GameObject("Panel").transform;
        panel.SetParent(screen.transform);
        foreach (var name in new[] { "Row", "Row", "Row", "Pool" })
            new GameObject(name).transform.SetParent(panel);
        // One frame runs before the coroutine starts, so the screen's Start has already been
        // called and the clock stands at 0.1 s when LoadBulletScreen takes its first step.
        Player.Frame(0.1f);
        screen.StartCoroutine(screen.LoadBulletScreen());
        return screen;
    }

    /// <summary>
    /// Each row's texts come from the Text component of every child of that row, in child order.
    /// </summary>
    public static IEnumerable<IEnumerable<string>> Rows(BulletScreen screen) => screen.nodelist.Take(3)
        .Select(row => Enumerable.Range(0, row.childCount).Select(i => row.GetChild(i).GetComponent<Text>().text));

    public static DateTime NetworkTime()
    {
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", TimeServer.Start());
        return new GameObject("Camera").AddComponent<CameraFly>().GetNetworkTime();
    }

    public static void Main(string[] args)
    {
        var screen = StartScene(args);
        for (int frame = 1; frame <= 100; frame++)
        {
            Player.Frame(0.1f);
            // Frames are 0.1 s each, so frame 10 prints as "1 s" and frame 100 as "10 s".
            if (frame % 10 == 0)
                Console.WriteLine($"{frame / 10} s: " + string.Join(" | ", Rows(screen).Select(row => string.Join(" ", row))));
        }
        Console.WriteLine("Network time: " + NetworkTime());
    }
}
