using System;
using BrivaRex;
using BrivaRex.UI.Feedback;
using BrivaRex.UI.Parentalgate;
using BrivaRex.UI.RateUs;
using UnityEngine;

// "play": the play scene, driven by pointer lines from standard input (example/PlayScene.cs).
if (args.Length > 0 && args[0] == "play")
{
    PlayScene.Run(Console.In, Console.Out);
    return;
}

// Unity's part: the plugin object as a scene holds it (PluginManager + PluginResources with its localization
// and dialog templates), built under an inactive root, activated, and run for a few frames.
var root = new GameObject("Scene");
root.SetActive(false);
var plugin = new GameObject("PluginManager");
plugin.transform.SetParent(root.transform, false);
var manager = plugin.AddComponent<PluginManager>();
var resources = plugin.AddComponent<PluginResources>();
resources.Localization = Resources.Load<TextAsset>("Localization");
resources.RateUsDialog = Template<RateUsDialog>("RateUsDialog");
resources.ParentalGate = Template<ParentalGate>("ParentalGate");
resources.Feedback = Template<Feedback>("Feedback");
resources.RateUsStar = Template<RateUs>("RateUs");
root.SetActive(true);
Host.Step(3);

Console.WriteLine("System language: " + Application.systemLanguage);
Console.WriteLine("PluginManager.IsReady: " + PluginManager.IsReady);
foreach (var key in new[] { "ok", "later", "enjoy" })
    Console.WriteLine(key + ": " + manager.localization.GetText(key, "(missing)"));

T Template<T>(string name) where T : Component
{
    var go = new GameObject(name);
    go.transform.SetParent(plugin.transform, false);
    return go.AddComponent<T>();
}
