using System;
using BrivaRex;
using UnityEngine;

// "play": the play scene, driven by pointer lines from standard input (example/PlayScene.cs).
if (args.Length > 0 && args[0] == "play")
{
    PlayScene.Run(Console.In, Console.Out);
    return;
}

// Unity's part: the plugin object as a scene holds it (example/PluginScene.cs), run for a few frames.
var manager = PluginScene.Build();
Host.Step(3);

Console.WriteLine("System language: " + Application.systemLanguage);
Console.WriteLine("PluginManager.IsReady: " + PluginManager.IsReady);
foreach (var key in new[] { "ok", "later", "enjoy" })
    Console.WriteLine(key + ": " + manager.localization.GetText(key, "(missing)"));

