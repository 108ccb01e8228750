// Jobs 17 (activation and adverts on the AVOSCloud stand-in) and 18 (usage limits and exit). The activation
// server refuses; ActivateHelper's results arrive on the thread pool, so tests wait for them.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AVOSCloud;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LimitTests
{
    /// <summary>
    /// SpinUntil returns false after 5 s, failing the assert, so a lost reply ends the test instead
    /// of hanging it.
    /// </summary>
    static void Wait(Func<bool> done) { Assert.True(SpinWait.SpinUntil(done, 5000)); }
    /// <summary>
    /// The lock is taken because log lines can be added from other threads while the test reads
    /// them.
    /// </summary>
    static bool Logged(string s) { lock (Host.Log) return Host.Log.Any(l => l.Contains(s)); }

    // A file with a PNG header of the given size (WWW.texture takes its size from it).
    static string Png(int w)
    {
        // A fresh Guid gives each call its own temp file.
        string path = Path.Combine(Path.GetTempPath(), "ad-" + Guid.NewGuid() + ".png");
        byte[] d = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(d, 0);
        // Only w differs between files; the advert test later reads it back as the texture widths
        // 11 and 22.
        d[19] = (byte)w; d[23] = 8;
        File.WriteAllBytes(path, d);
        return path;
    }

    static void SeedAdvert(int w, string content)
    {
        AVFile f = AVFile.CreateFileWithLocalPath("ad.png", Png(w));
        // The file save completes before the advert that refers to it is saved.
        f.SaveAsync().Wait();
        var ad = new AVObject("Advert");
        ad["imageFile"] = f;
        ad["imageContent"] = content;
        ad.SaveAsync().Wait();
    }

    [Fact]
    public void Job17_DeviceCheckIsRefused_AndAdvertsRotateOnThePanel()
    {
        Host.Reset();
        Host.DeviceId = "device-42";
        int adverts = 0;
        // Interlocked is used because the handler runs off the main thread.
        Action<string, string, string> count = (id, url, text) => Interlocked.Increment(ref adverts);
        GameObject app = Scene.Make("App", null, typeof(ActivateHelper), typeof(AdShowManager));
        var ads = app.GetComponent<AdShowManager>();
        ads.rawImage = Scene.Make("AdImage", app.transform, typeof(RawImage)).GetComponent<RawImage>();
        ads.text = Scene.Make("AdText", ads.rawImage.transform, typeof(Text)).GetComponent<Text>();
        ads.closeButton = Scene.Make("Close", ads.rawImage.transform, typeof(Button)).GetComponent<Button>();
        ads.ChangeAdInterval = 1;
        try
        {
            Host.Frame();   // Start: device check and a first poll that finds no adverts yet
            Wait(() => Logged("IsActivateDevice result:error"));
            Assert.False(ActivateHelper.IsActivate);
            var ask = AVCloud.Calls.Single(c => c.Name == "HasActivateDeviceId");
            Assert.Equal("device-42", ask.Parameters["activateDeviceId"]);
            // The first poll finds no adverts, so the panel stays hidden.
            Assert.False(ads.rawImage.gameObject.activeSelf);

            SeedAdvert(11, "first");
            SeedAdvert(22, "second");
            ActivateHelper.OnGetAdvert += count;   // runs after the manager's own handler
            Host.RunSeconds(1);
            Wait(() => Volatile.Read(ref adverts) >= 2);
            // Shown at the next tick (this one's if the reply beat ShowAd); images download meanwhile.
            for (int i = 0; i < 40 && !ads.rawImage.gameObject.activeSelf; i++) Host.Frame();
            // With ChangeAdInterval 1, the text alternates first, second, first, each second. Each
            // image's width follows its own advert once downloaded.
            Assert.Equal("first", ads.text.text);
            Host.RunSeconds(1);
            Assert.Equal("second", ads.text.text);
            Host.RunSeconds(1.2f);
            Assert.Equal("first", ads.text.text);
            Assert.Equal(11, ads.rawImage.texture.width);
            Host.RunSeconds(1);
            Assert.Equal(22, ads.rawImage.texture.width);

            // Close hides the panel. Destroying the manager removes its own handler from the
            // static event, leaving only count, which the finally block removes.
            Host.Click(ads.closeButton.gameObject);
            Assert.False(ads.rawImage.gameObject.activeSelf);
            UnityEngine.Object.Destroy(app); // a destroyed manager hears no more
            Host.RunFrames(1);
            Assert.Equal(new Delegate[] { count }, ActivateHelper.OnGetAdvert.GetInvocationList());
        }
        finally { ActivateHelper.OnGetAdvert -= count; }
    }

    [Fact]
    public void Job17_ActivationKeyRefused_AndAdPostSavesFileThenAd()
    {
        Host.Reset();
        string key = null; ActivateHelper.AddActivateLogResult result = ActivateHelper.AddActivateLogResult.OK;
        // result is set before key is written with Volatile.Write, so once Wait reads key as
        // non-null, result is already visible.
        Action<string, ActivateHelper.AddActivateLogResult> got = (k, r) => { result = r; Volatile.Write(ref key, k); };
        ActivateHelper.OnAddActivateLog += got;
        try
        {
            ActivateHelper.AddActivateLog("KEY-1", "device-7");
            Wait(() => Volatile.Read(ref key) != null);
        }
        finally { ActivateHelper.OnAddActivateLog -= got; }
        Assert.Equal("KEY-1", key);
        Assert.Equal(ActivateHelper.AddActivateLogResult.NO, result);
        // LastPromptMsg keeps the message for a NO result.
        Assert.Equal("激活失败，该激活码无效", ActivateHelper.LastPromptMsg);
        var call = AVCloud.Calls.Single(c => c.Name == "AddActivateLog");
        Assert.Equal("KEY-1", call.Parameters["activateId"]);
        Assert.Equal("device-7", call.Parameters["activateDeviceId"]);

        ActivateHelper.AdPost("/nonexistent/ad.png", "lost");   // a failed upload saves no ad
        Wait(() => Logged("No file /nonexistent/ad.png"));
        ActivateHelper.AdPost(Png(5), "Cards");
        Wait(() => Logged("AdPost Success!"));
        AVObject ad;
        // The advert goes to class Ads with AdImage holding the uploaded file's ObjectId rather
        // than the file itself.
        lock (AVCloud.Objects) ad = AVCloud.Objects.Single(o => o.ClassName == "Ads");
        Assert.Equal(AVCloud.Files.Single().ObjectId, ad["AdImage"]);
        Assert.Equal("Cards", ad["AdText"]);
    }

    static ApplicationLimit Launch(ApplicationLimit.LimitType type, string value, string appName = null)
    {
        // Each launch is a new object on the same PlayerPrefs. With limitInterval 1 the check runs
        // one second after start, which the open-count test brackets with 0.9 s and 1.1 s.
        GameObject app = Scene.Make("App", null, typeof(ApplicationLimit), typeof(ApplicationExit));
        var limit = app.GetComponent<ApplicationLimit>();
        limit.limitType = type;
        limit.limitValue = value;
        limit.limitInterval = 1;
        limit.appName = appName;
        return limit;
    }

    [Fact]
    public void Job18_OpenCountLimitOfThreeQuitsOnTheThirdLaunch()
    {
        Host.Reset();
        var quits = new bool[3];
        // The open count grows 1, 2, 3 across launches, and only the third reaches the limit of 3;
        // Destroy and a frame end each launch before the next.
        for (int i = 0; i < 3; i++)
        {
            Host.QuitRequested = false;
            var limit = Launch(ApplicationLimit.LimitType.OpenCountLimit, "3");
            Host.RunSeconds(0.9f);
            Assert.False(Host.QuitRequested);   // checked only after limitInterval
            Host.RunSeconds(0.2f);
            quits[i] = Host.QuitRequested;
            UnityEngine.Object.Destroy(limit.gameObject);
            Host.Frame();
        }
        Assert.Equal(new[] { false, false, true }, quits);
        Assert.Equal(3, PlayerPrefs.GetInt("OpenCount"));
    }

    [Fact]
    public void Job18_DateSetBackQuitsAtOnce_AndKeepsTheSavedDate()
    {
        Host.Reset();
        // A saved last-run date of tomorrow counts as the date being set back. The launch quits on
        // its first frame, keeps tomorrow as LastRunDate and still counts the open as 1.
        string tomorrow = DateTime.Today.AddDays(1).ToString();
        PlayerPrefs.SetString("LastRunDate", tomorrow);
        Launch(ApplicationLimit.LimitType.NoLimit, "");
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.True(Logged("Modify date,quit"));
        Assert.Equal(tomorrow, PlayerPrefs.GetString("LastRunDate"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenCount"));
    }

    [Fact]
    public void Job18_SavedDateLimitOverridesInspector_AndStandsWhenTheQueryFails()
    {
        Host.Reset();
        // The saved DateLimit of yesterday overrides the inspector's date 30 days ahead.
        PlayerPrefs.SetInt("LastLimitType", (int)ApplicationLimit.LimitType.DateLimit);
        PlayerPrefs.SetString("LastLimitValue", DateTime.Today.AddDays(-1).ToString());
        var limit = Launch(ApplicationLimit.LimitType.DateLimit, DateTime.Today.AddDays(30).ToString(), "Cards");
        limit.limitInterval = 100;
        // The limits server can't be reached here (name lookup fails at once).
        for (int i = 0; i < 250 && !Logged("http://limits.example/limit?name=Cards get error."); i++) { Thread.Sleep(20); Host.Frame(); }
        Assert.True(Logged("Warning: http://limits.example/limit?name=Cards get error."));
        Assert.False(Host.QuitRequested);
        // Quitting waits for the 100 s limitInterval, and the run date is saved as today.
        Host.RunSeconds(100);
        Assert.True(Host.QuitRequested);
        Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString("LastRunDate"));
    }

    [Fact]
    public void Job18_ExitKeyQuitsOnlyWhileInputExit_AndInputHelperRefusesARepeat()
    {
        Host.Reset();
        var exit = Scene.Make("App", null, typeof(ApplicationExit)).GetComponent<ApplicationExit>();
        // With IsInputExit off, a held Escape does nothing; once it is on, the same held key quits
        // on the next frame.
        exit.IsInputExit = false;
        Host.HoldKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.False(Host.QuitRequested);
        exit.IsInputExit = true;
        Host.Frame();
        Assert.True(Host.QuitRequested);

        var input = Scene.Make("Input", null, typeof(InputHelper)).GetComponent<InputHelper>();
        Host.Frame();
        // Escape is reported on the first frame, refused 0.1 s later and accepted again 0.2 s
        // after that, so the repeat guard lies between 0.1 and 0.3 s.
        Assert.True(input.GetKey(KeyCode.Escape));
        Host.RunSeconds(0.1f);
        Assert.False(input.GetKey(KeyCode.Escape));
        Host.RunSeconds(0.2f);
        Assert.True(input.GetKey(KeyCode.Escape));
    }
}
