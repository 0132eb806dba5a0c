using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrivaRex;
using BrivaRex.UI.Feedback;
using BrivaRex.UI.Parentalgate;
using BrivaRex.UI.RateUs;
using BrivaRex.WebView;
using Core.Systems;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stars, credits and background sound, and the plugin layer: analytics, dialogs, native bridge, web view.
public class PluginLayerTests : EngineTest
{
    /// <summary>
    /// Every analytics assertion below reads this shared list of events recorded for Flurry.
    /// </summary>
    static List<Flurry.Flurry.Event> Events => Flurry.Flurry.Events;

    [Fact]
    public void StarsAppearOneByOneAndFade()
    {
        var root = Root();
        var stars = Make("Stars", root.transform).AddComponent<Stars>();
        // Fields are set by name: at most 3 stars, one every 0.1 s, placed within x ±4 and y ±2.
        Set(stars, "star", Make("Star", null, 0, 0, 0, typeof(SpriteRenderer)), "maxCount", 3, "timeBetweenSpawn", 0.1f,
            "minValues", new Vector2(-4, -2), "maxValues", new Vector2(4, 2));
        root.SetActive(true);
        Host.Step(10);
        var all = stars.GetComponentsInChildren<SpriteRenderer>(true);
        int Shown() => all.Count(s => s.gameObject.activeSelf);

        // After 10 frames all three stars exist but only one is shown. After 14 more, all are
        // shown and still fully transparent until faded in.
        Assert.Equal((3, 1), (all.Length, Shown()));
        Host.Step(14);
        Assert.Equal(3, Shown());
        Assert.All(all, s => Assert.True(Mathf.Abs(s.transform.position.x) <= 4 && Mathf.Abs(s.transform.position.y) <= 2 && s.color.a == 0));
        stars.FadeInStars();
        Host.Step(110);
        Assert.All(all, s => Assert.InRange(s.color.a, 0.99f, 1));
        stars.FadeOutStars();
        Host.Step(110);
        Assert.All(all, s => Assert.InRange(s.color.a, 0, 0.01f));
    }

    [Fact]
    public void CreditsScrollWrapRoundAndFollowADrag()
    {
        var root = Root();
        Make("Main Camera", root.transform, 0, 0, -10, typeof(Camera));
        var credits = Make("Credits", root.transform, 0, 0, 0, typeof(Credits)).GetComponent<Credits>();
        credits.titlePrefab = Make("Title", null, 0, 0, 0, typeof(TextMeshProUGUI));
        root.SetActive(true);
        Host.Step(10);
        var text = credits.GetComponentInChildren<TextMeshProUGUI>();
        // The text bounds are divided by 100 so they can be compared with the credits' world y.
        float h = text.bounds.size.y / 100;
        float Y() => credits.transform.position.y;

        Assert.StartsWith("<b>Pretend Play Airport</b><br><br><b>Sample Studio Ltd</b>", text.text);
        Input.SetMouse(Vector3.zero, true);
        Host.Step(5);
        Assert.Equal(0.1f, Y(), 4);
        // This drag would put the bottom edge at 5.5. The credits wrap so the top edge lands at
        // -4.5, a jump of 10 plus the text height. Dragging down by 1 wraps back the same
        // distance.
        credits.OnDrag(5.5f + h / 2 - Y());
        Host.Step();
        Assert.Equal(-4.5f, Y() + h / 2, 3);
        credits.OnDrag(-1);
        Host.Step();
        Assert.Equal(4.5f, Y() - h / 2, 3);
    }

    [Fact]
    public void BackgroundSoundLoopsTheClipWithoutRestartingIt()
    {
        AudioClip drop = Resources.Load<AudioClip>("Audio/drop"), eating = Resources.Load<AudioClip>("Audio/eating");
        AudioSource Scene(AudioClip clip, float volume)
        {
            var root = Root();
            Set(Make("Music", root.transform).AddComponent<BackgroundSound>(), "backgroundSoundClip", clip, "volume", volume);
            root.SetActive(true);
            Host.Step(20);
            // The root is destroyed, yet every call returns the same player source. Its
            // playedClips therefore accumulates across all three scenes.
            Object.Destroy(root);
            return BackGroundSoundPlayer.Instance.GetComponent<AudioSource>();
        }

        var source = Scene(drop, 0.5f);
        Assert.Equal((drop, 0.5f, true, true), (source.clip, source.volume, source.loop, source.isPlaying));
        Assert.Equal(0.8f, Scene(drop, 0.8f).volume);
        Assert.Same(eating, Scene(eating, 1).clip);
        // Setting the same clip again, even at another volume, does not restart it. Only the
        // change of clip adds a play.
        Assert.Equal(new[] { drop, eating }, source.playedClips);
    }

    [Fact]
    public void AnalyticsEventsGoToFlurry()
    {
        // Logged before the plugin manager exists, this event never reaches the list.
        Stub.LogEvent("Early");
        var analytics = PluginScene.Build().analytics;
        Stub.LogEvent("Win", "level", "3", "mode", "play");
        analytics.LogEvent("Start");
        analytics.LogEvent("Play", true);

        Assert.Equal(new[] { "Win", "Start", "Play" }, Events.Select(e => e.name));
        Assert.Equal(new Dictionary<string, string> { { "level", "3" }, { "mode", "play" } }, Events[0].parameters);
        Assert.True(Events[2].timed);
    }

    [Fact]
    public void AnalyticsSendsNothingInADebugBuild()
    {
        // In a debug build no event is sent, whichever overload is used.
        Debug.isDebugBuild = true;
        var analytics = PluginScene.Build().analytics;
        analytics.LogEvent("Start");
        analytics.LogEvent("Win", "level", "3");
        analytics.LogEvent("Play", true);
        Assert.Empty(Events);
    }

    [Fact]
    public void RateUsDialogsAnswerAndLog()
    {
        Application.systemLanguage = SystemLanguage.German;
        Application.productName = "Airport";
        var ui = PluginScene.Build().ui;
        var answers = new List<bool>();
        string[] Texts(Component dialog) => dialog.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

        ui.ShowRateUsDialog(answers.Add);
        var dialog = Object.FindObjectOfType<RateUsDialog>();
        // The button texts follow the German system language.
        Assert.Equal(new[] { "OK", "Später" }, Texts(dialog));
        Host.Step();
        // One frame in, the dialog is halfway through scaling in. After 60 more frames it is at
        // full size.
        Assert.Equal(0.5f, dialog.transform.localScale.x, 3);
        Host.Step(60);
        Assert.Equal(Vector3.one, dialog.transform.localScale);
        dialog.Later();
        Host.Step();
        ui.ShowRateUsDialog(answers.Add);
        Object.FindObjectOfType<RateUsDialog>().RateNow();
        Host.Step();
        // The first dialog was closed by Later, so the destroyed object compares false.
        Assert.False(dialog);
        Assert.Equal(new[] { false, true }, answers);
        // Rate-us events carry the answer under the lower-case key feedback. The parental gate
        // uses Feedback.
        Assert.Equal(new[] { "Rate_Us Later", "Rate_Us Rate Now" }, Events.Select(e => e.name + " " + e.parameters["feedback"]));

        ui.ShowRateUsWithFeedback(answers.Add);
        // tap_text has no German entry, so the English text is shown.
        Assert.Equal(new[] { "Gefällt dir Airport?", "Tap a star to rate it on the store.", "Rückmeldung", "OK" },
            Texts(Object.FindObjectOfType<RateUs>()));
    }

    [Fact]
    public void LovingTheGameAsksOnTheFifthPlayUntilRated()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        RateUs Play(int frames)
        {
            // The reset clears the engine state, so the same temp folder is set again each time.
            // This lets saved prefs carry over from one play to the next.
            Host.Reset();
            Application.persistentDataPath = dir;
            PluginScene.Build();
            var root = Root();
            var love = Make("Game", root.transform, 0, 0, 0, typeof(Camera), typeof(GameManager), typeof(InteractiveSystem),
                typeof(LovingTheGame)).GetComponent<LovingTheGame>();
            love.interactiveSystem = love.GetComponent<InteractiveSystem>();
            root.SetActive(true);
            Host.Step(frames);
            return Star();
        }
        RateUs Star() => Object.FindObjectOfType<RateUs>();

        // A first play of 9100 frames does not ask for a rating.
        Assert.Null(Play(9100));
        // With Count at 4, the next start counts as the fifth play.
        GameManager.Instance.Count = 4;
        Assert.Null(Play(8990));
        Input.SetMouse(Vector3.zero, true);
        Host.Step(100);
        Assert.Null(Star());
        Input.SetMouse(Vector3.zero, false);
        Host.Step(2);
        Star().Feedback();
        // Choosing feedback resets the play count to zero.
        Assert.Equal(0, GameManager.Instance.Count);

        GameManager.Instance.Count = 4;
        Play(9100).RateNow();
        // Rating saves RATE_THE_APP as 1, after which a fifth play no longer asks.
        Assert.Equal(1, PlayerPrefs.GetInt("RATE_THE_APP"));
        Assert.Null(Play(9100));
    }

    [Fact]
    public void FeedbackPostsTheMessageWithDeviceDetails()
    {
        var manager = PluginScene.Build();
        var template = manager.Resources.Feedback;
        Set(template, "feedback", template.gameObject.AddComponent<InputField>(), "send", template.gameObject.AddComponent<Button>());
        Application.internetReachability = NetworkReachability.NotReachable;
        manager.ui.ShowFeedbackDialog();
        // Without a network the feedback dialog is not opened at all.
        Assert.Null(Object.FindObjectOfType<Feedback>());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        manager.ui.ShowFeedbackDialog();
        var dialog = Object.FindObjectOfType<Feedback>();

        // Via a proxy on 127.0.0.1: no outside host is reached.
        var proxy = new TcpListener(System.Net.IPAddress.Loopback, 0);
        proxy.Start();
        // Port 0 lets the system choose a free port. http_proxy sends the form post to this
        // listener.
        Environment.SetEnvironmentVariable("http_proxy", "http://" + proxy.LocalEndpoint);
        try
        {
            dialog.Send();
            // An empty message is not sent, and the send button stays enabled.
            Assert.True(dialog.GetComponent<Button>().enabled);
            var request = Task.Run(() =>
            {
                var stream = proxy.AcceptTcpClient().GetStream();
                var reader = new StreamReader(stream);
                string text = "";
                while (!text.EndsWith("&mail=support%40mail.example")) text += (char)reader.Read();
                stream.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
                return text;
            });
            dialog.GetComponent<InputField>().text = "Fun";
            dialog.Send();
            Assert.True(request.Wait(10000));
            Assert.StartsWith("POST http://feedback.example/unity/pp_feedback.php ", request.Result);
            var form = System.Web.HttpUtility.ParseQueryString(request.Result.Split('\n').Last());
            Assert.StartsWith("Fun\n\n\nApp Name - " + Application.productName + "\nDevice Model - " + SystemInfo.deviceModel, form["message"]);
            // Poll for up to 5 s (500 × 10 ms), stepping frames, until the dialog closes after the
            // reply.
            for (int i = 0; dialog && i < 500; i++) { Task.Delay(10).Wait(); Host.Step(); }
            Assert.False(dialog);
        }
        finally { proxy.Stop(); Environment.SetEnvironmentVariable("http_proxy", null); }
    }

    [Fact]
    public void ParentalGatePassesFailsAndCancels()
    {
        var ui = PluginScene.Build().ui;
        var heard = new List<bool>();
        ParentalGate Gate(string typed)
        {
            // The question is 3 x 4, so only 12 passes.
            ui.showParentalDialog(3, 4, heard.Add);
            Host.Step();
            var gate = Object.FindObjectOfType<ParentalGate>();
            foreach (char digit in typed) gate.transform.Find(digit.ToString()).GetComponent<PGButton>().Pressed();
            return gate;
        }

        var gate = Gate("12");
        // The gate shown is a copy; the template stays inactive.
        Assert.False(PluginManager.Instance.Resources.ParentalGate.gameObject.activeSelf);
        Assert.Equal(new[] { "3 x 4", "12" }, gate.GetComponentsInChildren<Text>().Select(t => t.text));
        // A pass is reported only after a delay: nothing after 45 frames, closed after 55.
        Host.Step(45);
        Assert.Empty(heard);
        Host.Step(10);
        Assert.False(gate);
        Gate("13");
        Host.Step(55);
        // Exit on a partial answer reports a cancel, logged apart from the failed 13.
        Gate("1").Exit();
        Host.Step();
        Assert.Equal(new[] { true, false, false }, heard);
        Assert.Equal(new[] { "Parental_Gate Pass", "Parental_Gate Fail", "Parental_Gate Canceled" },
            Events.Select(e => e.name + " " + e.parameters["Feedback"]));
    }

    [Fact]
    public void NativeDialogsReachThePluginAndAnswer()
    {
        var ui = PluginScene.Build().ui;
        var plugin = BrivaRex.UI.NativePluginManager.PluginInstance;
        var heard = new List<string>();
        object[] Call(string method, params object[] expected)
        {
            var (name, args) = plugin.calls.Last();
            // Checks the method name and the leading arguments. The last argument is the proxy
            // that receives the tapped button.
            Assert.Equal(expected.Prepend(method), args.Take(expected.Length).Prepend(name));
            return args;
        }
        void Tap(object[] args, string button) => ((AndroidJavaProxy)args.Last()).Invoke("onButtonTapped", new object[] { button });

        ui.showDialog("T", "M", new[] { "Yes", "No" }, heard.Add);
        Tap(Call("showDialog", (object)new[] { "T", "M", "Yes", "No" }), "No");
        ui.showConsentDialog("terms", "privacy", heard.Add);
        Tap(Call("showConsentDialog", "terms", "privacy"), "accept");
        ui.showConsentUpdateDialog("consent", "granted", heard.Add);
        Tap(Call("showConsentUpdateDialog", "consent", "granted"), "ok");
        Assert.Equal(new[] { "No", "accept", "ok" }, heard);
        ui.SendEmail("body", "subject", "to");
        Call("sendEmail", "body", "subject", "to");

        // Calls with no buttons or an empty or null text never reach the plugin, so sendEmail is
        // still the last call.
        ui.showDialog("T", "M", new string[0]);
        ui.showConsentDialog("", "privacy");
        ui.showConsentDialog("terms", null);
        ui.showConsentUpdateDialog("", "granted");
        ui.showConsentUpdateDialog("consent", "");
        Call("sendEmail");
    }

    [Fact]
    public void WebViewBridgeAndPanel()
    {
        var manager = PluginScene.Build();
        var plugin = BrivaRex.WebView.NativePluginManager.PluginInstance;
        manager.webView.loadWebView("apps", url => url + "?kid");
        var (method, args) = plugin.calls.Last();
        Assert.Equal(("loadWebView", "apps", 0), (method, args[0], args[1]));
        // The redirect callback applies the given function, so x becomes x?kid.
        Assert.Equal("x?kid", ((AndroidJavaProxy)args[2]).Invoke("redirectURL", new object[] { "x" }));
        manager.webView.displayWebView();
        manager.webView.closeWebView();
        Assert.Equal(new[] { "displayWebView", "closeWebView" }, plugin.calls.TakeLast(2).Select(c => c.method));
        int result = 0;
        new WebViewCallback((Action<int>)(r => result = r)).Invoke("closeBrowserView", new object[] { 7 });
        Assert.Equal(7, result);

        var root = Root();
        var canvas = Make("Canvas", root.transform, 0, 0, 0, typeof(Canvas));
        var view = Make("WebView", root.transform, 0, 0, 0, typeof(WebViewUI)).GetComponent<WebViewUI>();
        root.SetActive(true);
        var panel = (RectTransform)view.webPanel.transform;
        bool Shown() => panel.gameObject.activeSelf;
        // The panel is stretched over the whole canvas and starts hidden.
        Assert.Equal((canvas.transform, false, Vector2.zero, Vector2.one, Vector2.zero, Vector2.zero),
            (panel.parent, Shown(), panel.anchorMin, panel.anchorMax, panel.offsetMin, panel.offsetMax));
        var closed = new List<bool>();
        view.webViewClosed += closed.Add;
        manager.webViewClosed += closed.Add;

        view.OpenWebView();
        // The panel hides one frame after closing.
        view.CloseWebView();
        Assert.True(Shown());
        Host.Step();
        Assert.False(Shown());
        // Both events feed one list: closing the view adds one true, and moreAppsClose adds
        // another through the manager.
        Assert.Equal(new[] { true }, closed);
        manager.moreAppsThumb.moreAppsClose = true;
        Host.Step();
        Assert.Equal(new[] { true, true }, closed);
    }
}
