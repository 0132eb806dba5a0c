using BrivaRex;
using BrivaRex.UI.Feedback;
using BrivaRex.UI.Parentalgate;
using BrivaRex.UI.RateUs;
using UnityEngine;
using Xunit;

public class PluginTests : EngineTest
{
    /// The plugin object as a scene holds it: PluginManager + PluginResources with its localization and four
    /// dialog templates as children, built inactive and then activated. Shared by PluginJobsTests.
    public static PluginManager BuildPlugin()
    {
        var go = new GameObject("PluginManager");
        go.SetActive(false);
        var manager = go.AddComponent<PluginManager>();
        var resources = go.AddComponent<PluginResources>();
        resources.Localization = Resources.Load<TextAsset>("Localization");
        resources.RateUsDialog = Template<RateUsDialog>("RateUsDialog", go, 2);
        resources.RateUsDialog.rateUsDialog = resources.RateUsDialog.transform;
        resources.ParentalGate = Template<ParentalGate>("ParentalGate", go);
        resources.Feedback = Template<Feedback>("Feedback", go);
        resources.RateUsStar = Template<RateUs>("RateUs", go, 4);
        go.SetActive(true);
        return manager;
    }

    // A dialog template with its Text children (the button and heading texts its prefab holds).
    static T Template<T>(string name, GameObject parent, int texts = 0) where T : Component
    {
        var go = Make(name, parent.transform);
        for (int i = 0; i < texts; i++) Make("Text" + i, go.transform, 0, 0, 0, typeof(UnityEngine.UI.Text));
        return go.AddComponent<T>();
    }

    [Fact]
    public void PluginManagerStartsOnceWithItsManagers()
    {
        var manager = BuildPlugin();

        Assert.True(PluginManager.IsReady);
        Assert.Same(manager, PluginManager.Instance);
        Assert.NotNull(manager.analytics);
        Assert.NotNull(manager.ui);
        Assert.NotNull(manager.localization);
        Assert.NotNull(manager.webView);
        Assert.NotNull(manager.moreAppsThumb);
        Assert.False(manager.Resources.RateUsStar.gameObject.activeSelf);

        var second = new GameObject("PluginManager").AddComponent<PluginManager>();
        Host.Step();
        Assert.True(second == null);
        Assert.Same(manager, PluginManager.Instance);
    }

    [Fact]
    public void LocalizationAnswersInTheSystemLanguageWithEnglishFallback()
    {
        Application.systemLanguage = SystemLanguage.German;
        var localization = BuildPlugin().localization;

        Assert.Equal("Später", localization.GetText("later", "Later"));
        Assert.Equal("Gefällt dir", localization.GetText("enjoy", "Enjoying"));
        Assert.Equal("Tap a star to rate it on the store.", localization.GetText("tap_text", "none"));
        Assert.Equal("none", localization.GetText("no_such_key", "none"));
    }
}
