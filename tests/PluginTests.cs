using BrivaRex;
using UnityEngine;
using Xunit;

public class PluginTests : EngineTest
{
    [Fact]
    public void PluginManagerStartsOnceWithItsManagers()
    {
        var manager = PluginScene.Build();

        Assert.True(PluginManager.IsReady);
        Assert.Same(manager, PluginManager.Instance);
        Assert.NotNull(manager.analytics);
        Assert.NotNull(manager.ui);
        Assert.NotNull(manager.localization);
        Assert.NotNull(manager.webView);
        Assert.NotNull(manager.moreAppsThumb);
        Assert.False(manager.Resources.RateUsStar.gameObject.activeSelf);

        // A second PluginManager is destroyed within a frame, and the first stays the instance.
        var second = new GameObject("PluginManager").AddComponent<PluginManager>();
        Host.Step();
        Assert.True(second == null);
        Assert.Same(manager, PluginManager.Instance);
    }

    [Fact]
    public void LocalizationAnswersInTheSystemLanguageWithEnglishFallback()
    {
        Application.systemLanguage = SystemLanguage.German;
        var manager = PluginScene.Build();
        var localization = manager.localization;

        Assert.Equal("Später", localization.GetText("later", "Later"));
        Assert.Equal("Gefällt dir", localization.GetText("enjoy", "Enjoying"));
        Assert.Equal("Tap a star to rate it on the store.", localization.GetText("tap_text", "none"));
        // An unknown key returns the default passed in.
        Assert.Equal("none", localization.GetText("no_such_key", "none"));

        // The same table saved with Windows line ends.
        manager.Resources.Localization = new TextAsset(manager.Resources.Localization.text.Replace("\n", "\r\n"));
        // A fresh manager reads the changed table and must give the same text, with no stray \r.
        Assert.Equal("Gefällt dir", new BrivaRex.Localization.CSV.LocalizationManager().GetText("enjoy", "Enjoying"));
    }
}
