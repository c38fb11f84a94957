/*
 * Exercises the library code directly in this process: the resource and bundle factories, panel
 * registration, child lookup, position conversion, validators, the Android bridge, and small
 * behaviours such as melting and triggers. Each test calls Support.FreshEngine, builds objects
 * with Support.Build or by hand, advances them with Support.Frames, and captures output with
 * Support.Printed. xUnit runs one collection's tests one after another, so no other Engine test
 * runs while InBundleFolder has changed the process-wide current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The library parts, in-process.</summary>
[Collection("Engine")]
public class LibraryTests
{
    /// <summary>
    /// An empty component, used only to start coroutines.
    /// </summary>
    private class Runner : MonoBehaviour { }

    /// <summary>
    /// A tolerance of 0.01 absorbs float rounding from transforms and conversions.
    /// </summary>
    private static void Near(Vector3 want, Vector3 got) =>
        Assert.True((want - got).magnitude < 0.01f, want + " != " + got);

    /// <summary>
    /// Empty entries are dropped so a trailing newline adds no line.
    /// </summary>
    private static string[] Lines(string printed) => printed.Split('\n', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>Runs the action in a temp folder holding AssetsBundles/ with the given bundle files.</summary>
    private static void InBundleFolder(Dictionary<string, string> bundles, Action action)
    {
        // The old directory is restored and the unique folder deleted in finally, even when an
        // assertion throws. While the action runs, relative paths such as
        // "AssetsBundles/materials" resolve inside the folder.
        string before = Environment.CurrentDirectory;
        string dir = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "AssetsBundles"));
        foreach (var bundle in bundles)
            File.WriteAllText(Path.Combine(dir, "AssetsBundles", bundle.Key), bundle.Value);
        Environment.CurrentDirectory = dir;
        try
        {
            action();
        }
        finally
        {
            Environment.CurrentDirectory = before;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ResourcesFactoryInstantiatesPrefabsAndPanelsAndLoadsClipsAndMaterials()
    {
        Support.FreshEngine();
        ResourcesFactory factory = ResourcesFactory.GetInstance();
        // The clone gets the "(Clone)" suffix, keeps its Part child and keeps the prefab's
        // position (10, 20, 0).
        GameObject plain = factory.GetGameObject("LibraryTest/Probe");
        Assert.Same(plain, GameObject.Find("Probe(Clone)"));
        Assert.NotNull(plain.transform.Find("Part"));
        Near(new Vector3(10, 20, 0), plain.transform.position);

        GameObject placed = factory.GetGameObject("LibraryTest/Probe", new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0));
        Assert.NotSame(plain, placed);
        Near(new Vector3(1, 2, 3), placed.transform.position);
        Assert.Equal(90, placed.transform.eulerAngles.y, 2);

        GameObject canvas = Support.Build("Canvas RectTransform(localPosition=100,100,0)");
        GameObject panel = factory.GetUIPanel("LibraryTest/Probe", canvas.transform);
        Assert.Same(canvas.transform, panel.transform.parent);
        Near(new Vector3(10, 20, 0), panel.transform.localPosition);
        // The panel keeps its local position under the canvas: (100, 100, 0) + (10, 20, 0) = (110,
        // 120, 0) in world space.
        Near(new Vector3(110, 120, 0), panel.transform.position);

        Assert.Equal("Beep", factory.GetAudioClip("LibraryTest/Beep").name);
        Assert.Equal("Skin", factory.GetMaterial("LibraryTest/Skin").name);
        // An unknown clip or material path returns null, but an unknown prefab path throws
        // ArgumentException.
        Assert.Null(factory.GetAudioClip("LibraryTest/Missing"));
        Assert.Null(factory.GetMaterial("LibraryTest/Missing"));
        Assert.Throws<ArgumentException>(() => factory.GetGameObject("LibraryTest/Missing"));
    }

    [Fact]
    public void BundleFactoryLoadsFromFileAsyncAndDependenciesAndUnloadsSoABundleLoadsAgain()
    {
        Support.FreshEngine();
        // Each bundle file lists object names, with indented lines as children. The file named
        // AssetsBundles holds lines of the form "depends X: Y".
        var bundles = new Dictionary<string, string>
        {
            ["props"] = "Lamp",
            ["walls"] = "Lamp\nCrate",
            ["async"] = "CubeWall\n  Async",
            ["AssetsBundles"] = "depends cube_wall.001: materials\ndepends materials: textures\ndepends other: extra",
            ["materials"] = "", ["textures"] = "", ["extra"] = "", ["cube_wall.001"] = "CubeWall",
        };
        InBundleFolder(bundles, () =>
        {
            var factory = new AssetsBundleFactory();
            // false loads without instantiating. true instantiates, as the Lamp clone shows.
            factory.LoadAsset("props", false);
            Assert.Null(GameObject.Find("Lamp(Clone)"));
            factory.LoadAsset("props", true);
            Assert.NotNull(GameObject.Find("Lamp(Clone)"));
            factory.LoadAsset("walls", true);
            Assert.NotNull(GameObject.Find("Crate(Clone)"));

            Runner runner = new GameObject("Runner").AddComponent<Runner>();
            runner.StartCoroutine(factory.AsyncLoadAsset("async", true));
            // The coroutine has not finished when started. One frame brings the clone with its
            // Async child.
            Assert.Null(GameObject.Find("CubeWall(Clone)"));
            Support.Frames(1);
            Assert.NotNull(GameObject.Find("CubeWall(Clone)").transform.Find("Async"));
            // Loading the same bundle a second time prints nothing.
            Assert.Equal("", Support.Printed(() =>
            {
                runner.StartCoroutine(factory.AsyncLoadAsset("async", true));
                Support.Frames(1);
            }));

            factory.OrderDependenceLoad();
            // materials and textures, the chain under cube_wall.001, stay loaded, so LoadFromFile
            // returns null for them. extra, needed only by other, and cube_wall.001 itself can
            // still load. Printed keeps whatever these calls print out of the output.
            Support.Printed(() =>
            {
                factory.OrderDependenceLoad();
                Assert.Null(AssetBundle.LoadFromFile("AssetsBundles/materials"));
                Assert.Null(AssetBundle.LoadFromFile("AssetsBundles/textures"));
                Assert.NotNull(AssetBundle.LoadFromFile("AssetsBundles/extra"));
                Assert.NotNull(AssetBundle.LoadFromFile("AssetsBundles/cube_wall.001"));
            });
        });
    }

    [Fact]
    public void BundleFactoryDownloadsABundleFromALoopbackServerAndInstantiatesItsCubeWall()
    {
        Support.FreshEngine();
        // Port 0 has the system pick a free port. The probe is stopped so HttpListener can bind
        // it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        string asked = null;
        // Serves one request on a background thread, records its path and answers with a body
        // holding CubeWall and a child Web.
        _ = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            asked = context.Request.Url.AbsolutePath;
            byte[] body = Encoding.UTF8.GetBytes("CubeWall\n  Web");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        try
        {
            Runner runner = new GameObject("Runner").AddComponent<Runner>();
            runner.StartCoroutine(new AssetsBundleFactory().WebLoadAsset("http://127.0.0.1:" + port + "/walls", true));
            // The download runs outside the frame loop, so frames are stepped with 10 ms sleeps,
            // up to 500 times, until the clone appears.
            for (int i = 0; i < 500 && GameObject.Find("CubeWall(Clone)") == null; i++)
            {
                Support.Frames(1);
                Thread.Sleep(10);
            }
            Assert.NotNull(GameObject.Find("CubeWall(Clone)").transform.Find("Web"));
            Assert.Equal("/walls", asked);
        }
        finally
        {
            // Stopping in finally frees the port even if the download fails.
            server.Stop();
        }
    }

    [Fact]
    public void PanelRegistersActiveInterChildrenUnderItsNameFirstWinsAndWiresListeners()
    {
        Support.FreshEngine();
        new GameObject("UI").AddComponent<UIWidgetTool>();
        GameObject canvas = Support.Build(string.Join("\n",
            "Canvas RectTransform",
            "  ShopPanel RectTransform CanvasGroup",
            "    Buy_Inter RectTransform Button",
            "    Volume_Inter RectTransform Slider",
            "    Label_Inter RectTransform",
            "    Hidden_Inter RectTransform inactive",
            "    Box RectTransform",
            "      Buy_Inter RectTransform",
            "  ListPanel RectTransform CanvasGroup",
            "    Buy_Inter RectTransform Button"));
        var shop = new BasePanel(canvas.transform.Find("ShopPanel").gameObject);
        var list = new BasePanel(canvas.transform.Find("ListPanel").gameObject);
        // Starting both panels prints one line only, for the nested Box/Buy_Inter that repeats a
        // ShopPanel name. ListPanel's Buy_Inter is kept separately under its own panel.
        string started = Support.Printed(() => { shop.Start(); list.Start(); });
        Assert.Equal(new[] { "ShopPanel下的Buy_Inter已经注册了" }, Lines(started));

        GameObject buy = canvas.transform.Find("ShopPanel/Buy_Inter").gameObject;
        // GetChild returns the first one registered, the direct child.
        Assert.Same(buy, shop.GetChild("Buy_Inter"));
        Assert.Same(canvas.transform.Find("ListPanel/Buy_Inter").gameObject, list.GetChild("Buy_Inter"));
        GameObject hidden = null;
        // An inactive child is not registered. Asking for it prints an error and returns null.
        Assert.Equal("ERROR: ShopPanel下的Hidden_Inter没有注册", Support.Printed(() => hidden = shop.GetChild("Hidden_Inter")).Trim());
        Assert.Null(hidden);

        int clicks = 0;
        float volume = -1;
        shop.AddBtnOnClick("Buy_Inter", () => clicks++);
        shop.AddSliderValueChange("Volume_Inter", v => volume = v);
        buy.GetComponent<Button>().onClick.Invoke();
        canvas.transform.Find("ShopPanel/Volume_Inter").GetComponent<Slider>().value = 0.5f;
        Assert.Equal(1, clicks);
        // The slider moves from its default 0 to 0.5, so ValueControl calls the listener. Setting
        // an equal value would not.
        Assert.Equal(0.5f, volume);
        // A click listener for a child without a Button prints an error and does not throw.
        Assert.Equal("ERROR: Label_Inter不存在Button", Support.Printed(() => shop.AddBtnOnClick("Label_Inter", () => clicks++)).Trim());
    }

    [Fact]
    public void FindToolFindsOnlyAUniqueActiveChildAndFindUIComponentGetsItsComponent()
    {
        Support.FreshEngine();
        GameObject root = Support.Build(string.Join("\n",
            "Canvas", "  A", "    Item", "  B", "    Item", "  Solo Button", "    Deep", "  Off inactive"));
        // The search goes below direct children: Deep sits under Solo.
        Assert.Same(root.transform.Find("Solo/Deep").gameObject, FindTool.ToFindChild(root, "Deep"));
        Assert.Same(root.transform.Find("Solo").GetComponent<Button>(), FindUITool.FindUIComponent<Button>(root, "Solo"));
        Assert.Same(root, FindUITool.FindCanvas());
        // Each case prints an error and returns null. Item is under both A and B, Nope is absent,
        // and Off is inactive, so inactive counts as not found.
        foreach (var (name, error) in new[] { ("Item", "下存在同名的孩子Item"), ("Nope", "没有在"), ("Off", "没有在") })
        {
            GameObject found = root;
            string printed = Support.Printed(() => found = FindTool.ToFindChild(root, name));
            Assert.StartsWith("ERROR: ", printed);
            Assert.Contains(error, printed);
            Assert.Null(found);
        }
        // A duplicate name gives no object, and the call throws NullReferenceException. Printed
        // keeps the error line out of the output.
        Support.Printed(() => Assert.Throws<NullReferenceException>(() => FindUITool.FindUIComponent<Button>(root, "Item")));
    }

    [Fact]
    public void PosTransToolConvertsWithTheMainCameraByDefaultAndScreenToUIWithoutOne()
    {
        Support.FreshEngine();
        GameObject world = Support.Build(string.Join("\n", "World",
            "  Cam tag=MainCamera Camera Transform(localPosition=0,0,-10)",
            "  Side Camera Transform(localPosition=4,0,-10)",
            "  Panel RectTransform(localPosition=100,50,0)"));
        // The MainCamera at z -10 sees the origin 10 units ahead. The centre (960, 540) fits a
        // 1920 by 1080 screen, and z carries that distance.
        Near(new Vector3(960, 540, 10), PosTransTool.WorldToScreen(Vector3.zero));
        Near(new Vector3(0.5f, 0.5f, 10), PosTransTool.WorldToViewport(Vector3.zero));
        // The z passed in, 99 here and 0 below, does not change the result: each point lands on z
        // 0, 10 units ahead of its camera.
        Near(Vector3.zero, PosTransTool.ScreenToWorld(new Vector3(960, 540, 99)));
        Near(Vector3.zero, PosTransTool.ViewportToWorld(new Vector3(0.5f, 0.5f, 99)));
        var point = new Vector3(1, 2, 0);
        Near(point, PosTransTool.ScreenToWorld(PosTransTool.WorldToScreen(point)));
        Near(point, PosTransTool.ViewportToWorld(PosTransTool.WorldToViewport(point)));
        // 270 / 1080 = 0.25 and 0.25 × 1920 = 480.
        Near(new Vector3(0.5f, 0.25f, 0), PosTransTool.ScreenToViewport(new Vector3(960, 270, 0)));
        Near(new Vector3(480, 1080, 0), PosTransTool.ViewportToScreen(new Vector3(0.25f, 1, 0)));

        Camera side = world.transform.Find("Side").GetComponent<Camera>();
        var ahead = new Vector3(4, 0, 0);
        // A camera passed in replaces the main one: seen from x 4, the point (4, 0, 0) is at the
        // centre.
        Near(new Vector3(960, 540, 10), PosTransTool.WorldToScreen(ahead, side));
        Near(new Vector3(0.5f, 0.5f, 10), PosTransTool.WorldToViewport(ahead, side));
        Near(ahead, PosTransTool.ScreenToWorld(new Vector3(960, 540, 0), side));
        Near(ahead, PosTransTool.ViewportToWorld(new Vector3(0.5f, 0.5f, 0), side));

        var rect = (RectTransform)world.transform.Find("Panel");
        // ScreenToUI uses no camera: (300, 200) minus the panel's (100, 50) gives (200, 150).
        Near(new Vector3(200, 150, 0), PosTransTool.ScreenToUI(rect, new Vector3(300, 200, 0)));
    }

    [Fact]
    public void ValidatorsAcceptOnlyDigitsAndThePhoneOneFormatsTenOfThem()
    {
        string text = "12";
        int pos = 2;
        var digits = new TMP_DigitValidator();
        // An accepted digit is returned, appended and moves pos. A letter returns 0 and changes
        // nothing, so "12" ends as "127" at 3.
        Assert.Equal('7', digits.Validate(ref text, ref pos, '7'));
        Assert.Equal((char)0, digits.Validate(ref text, ref pos, 'a'));
        Assert.Equal(("127", 3), (text, pos));

        var phone = new TMP_PhoneNumberValidator();
        text = "";
        var seen = new List<string>();
        // pos enters at 3 from the digit check, yet the first result is 2. In every result below,
        // pos equals the text length.
        Support.Printed(() =>
        {
            foreach (char c in "55512345678")
            {
                Assert.Equal(c, phone.Validate(ref text, ref pos, c));
                seen.Add(text + "|" + pos);
            }
            Assert.Equal((char)0, phone.Validate(ref text, ref pos, '-'));
        });
        // "(" comes with the first digit, ") " after the third and "-" after the sixth. The
        // eleventh digit is still returned, but the text keeps ten digits.
        Assert.Equal(new[] { "(5|2", "(55|3", "(555) |6", "(555) 1|7", "(555) 12|8", "(555) 123-|10", "(555) 123-4|11",
            "(555) 123-45|12", "(555) 123-456|13", "(555) 123-4567|14", "(555) 123-4567|14" }, seen);
        Assert.Equal(("(555) 123-4567", 14), (text, pos));

        // After a deletion the separators come back with the next digit.
        foreach (var (start, end) in new[] { ("(555", "(555) 1|7"), ("(555)", "(555) 1|7"), ("(555) 123", "(555) 123-1|11") })
        {
            text = start;
            // For example, "(555)" gets the space and the digit, giving "(555) 1" at 7.
            Support.Printed(() => phone.Validate(ref text, ref pos, '1'));
            Assert.Equal(end, text + "|" + pos);
        }
    }

    [Fact]
    public void AndroidToolPrintsItsJavaCallsAndDispatchesRewardsToTheStoredCallback()
    {
        Support.FreshEngine();
        AndroidTool first = AndroidTool.single;
        Support.FreshEngine();
        AndroidTool tool = AndroidTool.single;
        // single gives a new instance after each FreshEngine and the same one within an engine.
        Assert.NotSame(first, tool);
        Assert.Same(tool, AndroidTool.single);
        KeFuManager keFu = new GameObject("KeFu").AddComponent<KeFuManager>();
        var rewards = new List<string>();
        AndroidTool.AdCallBack second = () => rewards.Add("second");
        string calls = Support.Printed(() =>
        {
            tool.MoreGame();
            tool.UnlockGreens();
            tool.Ad2Func();
            keFu.KeFuBtn();
            tool.CallAdEvent(AndroidToolEnum.AddTime, () => rewards.Add("first"));
            tool.CallAdEvent(AndroidToolEnum.AddTime, second);
            tool.CallAdEvent(AndroidToolEnum.Unlocks, () => rewards.Add("unlock"));
        });
        // Substring(23, length - 24) strips the 23-character "AndroidJavaObject.Call(" and the
        // closing bracket, so "AndroidJavaObject.Call(KeFu)" becomes "KeFu".
        Assert.Equal(new[] { "MoreGame", "UnlockGreens", "ChaPing", "KeFu", "GameVideo1, 2", "GameVideo1, 2", "GameVideo1, 1" },
            Lines(calls).Where(l => l.StartsWith("AndroidJavaObject.Call(")).Select(l => l.Substring(23, l.Length - 24)));

        GameObject java = GameObject.Find("AndroidObj");
        java.SendMessage("AdSuccessCallBack", "2");
        // A second CallAdEvent for an ad replaced the first, and a callback stays after it runs. A
        // new lambda is a different delegate, so this RemoveEvent leaves second in place.
        tool.RemoveEvent(AndroidToolEnum.AddTime, () => rewards.Add("other"));
        java.SendMessage("AdSuccessCallBack", "2");
        java.SendMessage("AdSuccessCallBack", "1");
        Assert.Equal(new[] { "second", "second", "unlock" }, rewards);

        tool.RemoveEvent(AndroidToolEnum.AddTime, second);
        // With no callback left, the reward throws an Exception naming the ad. Text that is not a
        // number gives FormatException, and a number with no ad gives KeyNotFoundException.
        Exception empty = Assert.Throws<Exception>(() => java.SendMessage("AdSuccessCallBack", "2"));
        Assert.Equal("此委托没有数据AddTime", empty.Message);
        Assert.Throws<FormatException>(() => java.SendMessage("AdSuccessCallBack", "abc"));
        Assert.Throws<KeyNotFoundException>(() => java.SendMessage("AdSuccessCallBack", "7"));
    }

    [Fact]
    public void TimeLineSignDynamicBtnAndOnPointReactAsWritten()
    {
        Support.FreshEngine();
        GameObject root = Support.Build(string.Join("\n", "Root TimeLineSign(TimerOverFalseObj=Clock) DynamicBtn OnPoint",
            "  Clock", "  Button0 Button", "  Button1 Button", "  Button2 Button"));
        // The callback prints its message and deactivates TimerOverFalseObj, here Clock.
        Assert.Equal("信号执行了", Support.Printed(root.GetComponent<TimeLineSign>().BattleTimerOverCallBack).Trim());
        Assert.False(root.transform.Find("Clock").gameObject.activeSelf);

        Support.Frames(1);
        string clicks = Support.Printed(() =>
        {
            foreach (int i in new[] { 2, 0, 1 })
                root.transform.Find("Button" + i).GetComponent<Button>().onClick.Invoke();
        });
        // After one frame, each ButtonN's click prints its own index, whatever order the buttons
        // are clicked in.
        Assert.Equal(new[] { "当前点击的按钮2", "当前点击的按钮0", "当前点击的按钮1" }, Lines(clicks));

        OnPoint point = root.GetComponent<OnPoint>();
        // Without pointerEnter the handler throws NullReferenceException; with it, nothing is
        // printed.
        Assert.Throws<NullReferenceException>(() => point.OnPointerDown(new PointerEventData()));
        Assert.Empty(Support.Printed(() => point.OnPointerDown(new PointerEventData { pointerEnter = root })));
    }

    [Fact]
    public void TriggerLogsEachEntryOnceAndEachExit()
    {
        Support.FreshEngine();
        GameObject world = Support.Build(string.Join("\n", "World",
            "  Player Trigger SphereCollider(radius=1)",
            "  Zone SphereCollider(radius=1;isTrigger=true) Transform(localPosition=10,0,0)"));
        Transform zone = world.transform.Find("Zone");
        string printed = Support.Printed(() =>
        {
            Support.Frames(2);
            foreach (float x in new[] { 1f, 10f, 1.5f })
            {
                zone.position = new Vector3(x, 0, 0);
                Support.Frames(5);
            }
        });
        // The spheres of radius 1 overlap when their centres are less than 2 apart. x 1 enters, x
        // 10 leaves and x 1.5 enters again, each entry printing once over its 5 frames.
        Assert.Equal(new[] { "进入", "出来", "进入" }, Lines(printed));
    }

    [Fact]
    public void MeltHidesTheMeshAndStopsMusicThenRecoverShowsItAndPlaysBreathe()
    {
        Support.FreshEngine();
        GameObject world = Support.Build(string.Join("\n", "World",
            "  Audio AudioManager(MusicAudio=Audio) AudioSource",
            "  Hero Melt",
            "    MeshRender SkinnedMeshRenderer(materialCount=2)"));
        GameObject mesh = world.transform.Find("Hero/MeshRender").gameObject;
        Material[] materials = mesh.GetComponent<SkinnedMeshRenderer>().materials;
        AudioSource music = world.transform.Find("Audio").GetComponent<AudioSource>();
        Support.Frames(1);
        MonoInstanceBase<AudioManager>.GetInstance().PlayMusic("Audios/StartSceneBg");
        Melt.UseEffect = true;
        string melted = Support.Printed(() => Support.Frames(100));
        Assert.True(mesh.activeSelf);
        Assert.True(music.isPlaying);
        // After 100 frames both thresholds are 0.8 while the mesh and music stay on. Within 50
        // more the mesh hides, the music stops and the message prints once.
        Assert.All(materials, m => Assert.Equal(0.8f, m.GetFloat("_MeltThreshold"), 2));
        melted += Support.Printed(() => Support.Frames(50));
        Assert.Equal(new[] { "主角消失,停止音乐" }, Lines(melted));
        Assert.False(mesh.activeSelf);
        Assert.False(music.isPlaying);
        // The last step is written before the clamp to 1.
        Assert.All(materials, m => Assert.InRange(m.GetFloat("_MeltThreshold"), 1f, 1.006f));

        Melt.RecoverEffect = true;
        // One frame of recovery shows the mesh again. After 220 more, the heartbeat message prints
        // once, Breathe plays and RecoverEffect is false again.
        string recovered = Support.Printed(() => Support.Frames(1));
        Assert.True(mesh.activeSelf);
        recovered += Support.Printed(() => Support.Frames(220));
        Assert.Equal(new[] { "播放心跳声" }, Lines(recovered));
        Assert.True(mesh.activeSelf);
        Assert.Equal("Breathe", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.False(Melt.RecoverEffect);
    }

    [Fact]
    public void ShapeShiftObjMeltFadesEveryMeshFromOneToZeroAndStays()
    {
        Support.FreshEngine();
        GameObject prop = Support.Build("Prop ShapeShiftObjMelt\n  A MeshRenderer\n  B MeshRenderer");
        Material[] materials = prop.GetComponentsInChildren<MeshRenderer>().Select(r => r.material).ToArray();
        Support.Frames(60);
        // The fade drops 0.3 in 60 frames, 0.005 a frame, so it reaches 0 near frame 200 of the
        // 260.
        Assert.All(materials, m => Assert.Equal(0.7f, m.GetFloat("_MeltThreshold"), 3));
        Support.Frames(200);
        float end = materials[0].GetFloat("_MeltThreshold");
        // Once at 0, each frame writes one step below 0 before clamping.
        Assert.InRange(end, -0.3f / 60 - 1e-4f, 0);
        Support.Frames(60);
        // Sixty more frames leave the value unchanged, so the fade does not start again.
        Assert.All(materials, m => Assert.Equal(end, m.GetFloat("_MeltThreshold")));
    }
}
