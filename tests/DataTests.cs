using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrivaRex;
using BrivaRex.MoreApps;
using Library;
using Library.Extensions;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Asset bundles, cached data (from a test server on 127.0.0.1), the library calls.
public class DataTests : EngineTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a temp folder of its own.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("DataTests").FullName;

    /// <summary>
    /// Re-implementing IDisposable makes this the Dispose that xUnit calls: the host is reset
    /// first, then the folder is removed.
    /// </summary>
    void IDisposable.Dispose() { Dispose(); Directory.Delete(dir, true); }

    [Fact]
    public void AssetManagerDownloadsABundleOrLoadsTheCachedOne()
    {
        PluginScene.Build();
        Application.persistentDataPath = dir;
        string store = Directory.CreateDirectory(Path.Combine(dir, "DownloadedAssetBundles")).FullName;
        // A zip with one entry whose text is "sweet", under the given asset path.
        byte[] Bundle(string entry)
        {
            var zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable; disposing the archive writes the zip's
            // directory, so ToArray has to come after it.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (var writer = new StreamWriter(archive.CreateEntry(entry).Open())) writer.Write("sweet");
            return zip.ToArray();
        }
        // Written only into the cache folder; the server never has "levels".
        File.WriteAllBytes(Path.Combine(store, "levels"), Bundle("Assets/Scenes/Level2.unity"));
        using var server = Serve(new Dictionary<string, byte[]>
        {
            ["/bundles/food"] = Bundle("Assets/Food/Cake.txt"),
            ["/bundles/drink"] = Bundle("Assets/Drink/Tea.txt"),
        }, out string url);

        var food = new AssetManager(url + "bundles/");
        var progress = new List<int>();
        food.downloadProgress += progress.Add;
        Utilities.StartCoroutine(food.DownloadOrLoadAssetBundle("food"));
        StepUntil(() => food.GetAssetNames() != null);
        // The server pauses 200 ms halfway through each body, so at least one progress value falls
        // strictly between 0 and 100.
        Assert.Contains(progress, p => p > 0 && p < 100);
        Assert.True(File.Exists(Path.Combine(store, "food")));
        Assert.Equal(new[] { "assets/food/cake.txt" }, food.GetAssetNames());
        var cake = (TextAsset)food.LoadAsset("Cake");
        Assert.Equal("sweet", cake.text);
        food.UnloadAssets();
        // Unity-style comparison: an unloaded asset equals null though the reference is still
        // held.
        Assert.True(cake == null);
        Assert.Null(food.GetAssetNames());

        // The same manager: a server's error page is not kept as a bundle; the next bundle comes from the same address.
        var missing = food.DownloadOrLoadAssetBundle("missing");
        // Driven by hand rather than as a coroutine: each check advances it one yield, and the
        // loop stops once it has finished.
        StepUntil(() => !missing.MoveNext());
        Assert.False(File.Exists(Path.Combine(store, "missing")));
        Utilities.StartCoroutine(food.DownloadOrLoadAssetBundle("drink"));
        StepUntil(() => food.GetAssetNames() != null);
        Assert.Equal(new[] { "assets/drink/tea.txt" }, food.GetAssetNames());

        // Not on the server: only the cached copy can load.
        var levels = new AssetManager(url + "bundles/");
        Utilities.StartCoroutine(levels.DownloadOrLoadAssetBundle("levels"));
        StepUntil(() => levels.GetAssetNames() != null);
        levels.LoadSceneFromBundle();
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DataComesFromCacheElseServerElseStreamingAssets()
    {
        PluginScene.Build();
        Application.persistentDataPath = dir;
        Application.streamingAssetsPath = Directory.CreateDirectory(Path.Combine(dir, "assets")).FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "local.txt"), "from assets");
        Utilities.SaveTextInPersistantStorage("cached.txt", "from cache");
        using var server = Serve(new Dictionary<string, byte[]> { ["/data/remote.txt"] = Encoding.UTF8.GetBytes("from server"),
            ["/packed/local.txt"] = Encoding.UTF8.GetBytes("from packed assets") }, out string url);
        string Get(string path)
        {
            string text = "?";
            Utilities.GetDataFromCacheOrInternetOrAssets(url + "data", path, www => text = www?.text);
            StepUntil(() => text != "?");
            return text;
        }

        Assert.Equal("from cache", Get("cached.txt"));
        Assert.Equal("from server", Get("remote.txt"));
        // A file fetched from the server is also written to the persistent folder under its own
        // name.
        Assert.Equal("from server", File.ReadAllText(Path.Combine(dir, "remote.txt")));
        Assert.Equal("from assets", Get("local.txt"));
        // Found nowhere: the callback gets a null WWW, so the text is null.
        Assert.Null(Get("none.txt"));
        Application.streamingAssetsPath = url + "packed"; // a url of its own, as on WebGL
        Assert.Equal("from packed assets", Get("local.txt"));

        string got = null;
        Utilities.SendGetRequest(url + "data/remote.txt", www => got = www.text);
        StepUntil(() => got != null);
        Assert.Equal("from server", got);

        // The machine's proxy answers for the first host: online. Then it is the stopped server: no host answers.
        server.Close();
        // Port 0 lets the system pick a free port. This listener accepts one connection only and
        // answers 200 with an empty body.
        var first = new TcpListener(IPAddress.Loopback, 0);
        first.Start();
        string asked = null;
        Task.Run(() =>
        {
            var stream = first.AcceptTcpClient().GetStream();
            asked = new StreamReader(stream).ReadLine();
            stream.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
        });
        // Environment variables are process-wide, so the old value is restored after both checks.
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        bool? Online(string via)
        {
            Environment.SetEnvironmentVariable("http_proxy", via);
            bool? online = null;
            Utilities.CheckInternetConnection(ok => online = ok);
            StepUntil(() => online != null);
            return online;
        }
        // The second check goes through the closed server's address; no connection can be made
        // there, so the answer is false.
        var answers = (Online("http://" + first.LocalEndpoint), Online(url));
        first.Stop();
        Environment.SetEnvironmentVariable("http_proxy", proxy);
        Assert.Equal((true, false), answers);
        // A request sent through a proxy carries the absolute url in its request line.
        Assert.StartsWith("GET http://google.com/ ", asked);
    }

    [Fact]
    public void LibraryCallsGiveTheirResults()
    {
        Assert.NotNull(JSON.Parse("{\"a\": [1, \"x\"]}"));
        // Truncated JSON throws instead of giving a partial node.
        Assert.ThrowsAny<Exception>(() => JSON.Parse("{\"a\": "));
        Assert.Equal("priority = 2 scale = 3 align = top button = d click = c",
            new XmlContent { priority = 2, scale = 3, align = "top", buttonDownloadLink = "d", buttonClickLink = "c" }.ToString());
        Assert.Equal("button = d click = c", new XmlContentBottom { buttonDownloadLink = "d", buttonClickLink = "c" }.ToString());

        Type[] shapes = { typeof(BoxCollider2D), typeof(PolygonCollider2D), typeof(CircleCollider2D) };
        var from = Make("From", Make("Root").transform, 0, 0, 0, shapes);
        var to = Make("To", from.transform, 0, 0, 5, shapes);
        var box = from.GetComponent<BoxCollider2D>();
        box.size = new Vector2(2, 3);
        box.offset = new Vector2(1, 0);
        from.GetComponent<PolygonCollider2D>().points = new[] { Vector2.zero, Vector2.up, Vector2.right };
        from.GetComponent<CircleCollider2D>().radius = 4;
        foreach (var shape in shapes) ((Collider2D)to.GetComponent(shape)).CopyFrom((Collider2D)from.GetComponent(shape));
        var toBox = to.GetComponent<BoxCollider2D>();
        Assert.Equal(new Vector2(2, 3), toBox.size);
        Assert.Equal(new Vector2(1, 0), toBox.offset);
        Assert.Equal(new[] { Vector2.zero, Vector2.up, Vector2.right }, to.GetComponent<PolygonCollider2D>().points);
        Assert.Equal(4, to.GetComponent<CircleCollider2D>().radius);
        // The box is 2 by 3 with offset (1, 0), so on both objects it spans x 0..2; the z of 5
        // does not separate them. Once the copy is moved to x 5, it spans x 5..7.
        Assert.True(toBox.IsOverlapping(box));
        to.transform.position = new Vector3(5, 0, 5);
        Assert.False(toBox.IsOverlapping(box));
        Assert.Equal("Root.From.To", toBox.GetAnalyticsName());

        var hit = LerpFunction.GetGroundHitFunction();
        Assert.True(hit.playGroundHitSound);
        // From 0 to 1: at t = 1/2.75 the value reaches the end, at 1.5/2.75 it is back to 0.75,
        // and at t = 1 it ends at 1.
        Assert.Equal(1, hit.function(0, 1, 1 / 2.75f), 3);
        Assert.Equal(0.75f, hit.function(0, 1, 1.5f / 2.75f), 3);
        Assert.Equal(1, hit.function(0, 1, 1), 3);
    }

    static void StepUntil(Func<bool> done)
    {
        // At most 500 frames, about 5 s of sleeping. On a timeout it returns without failing, so
        // the assertion that follows reports the failure. The sleep gives the background downloads
        // time to progress.
        for (int i = 0; i < 500 && !done(); i++) { Host.Step(); Thread.Sleep(10); }
    }

    // A tiny HTTP server on a free 127.0.0.1 port: files by path (a pause mid-body), else 404 with its page.
    static HttpListener Serve(Dictionary<string, byte[]> files, out string url)
    {
        // The probe finds a free port and releases it at once so the HttpListener can take it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var response = context.Response;
                if (files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body))
                {
                    // The length is sent first, so the client knows the total and can report
                    // progress during the pause.
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length / 2);
                    response.OutputStream.Flush();
                    await Task.Delay(200);
                    response.OutputStream.Write(body, body.Length / 2, body.Length - body.Length / 2);
                }
                else
                {
                    // The error page carries a body; the WWW keeps those bytes, so only the status
                    // shows that it failed.
                    response.StatusCode = 404;
                    response.OutputStream.Write("Not Found"u8);
                }
                response.Close();
            }
        });
        return listener;
    }
}
