// The start: loads the main scene, runs its frames in real time and taps the buttons named on standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

MainScene scene = MainScene.Build();
SceneManager.LoadScene(scene.roots);
Console.WriteLine("Type a button's name and Enter: " + string.Join(", ", scene.Names()) + "; quit ends.");

var lines = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;)
        lines.Add(line.Trim());
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

Stopwatch clock = Stopwatch.StartNew();
while (!lines.IsCompleted)
{
    Thread.Sleep(33);
    SceneManager.Step((float)clock.Elapsed.TotalSeconds);
    clock.Restart();
    while (lines.TryTake(out string line))
    {
        if (line == "quit")
            return;
        if (line.Length > 0)
            scene.Tap(line);
    }
}
