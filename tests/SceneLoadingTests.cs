// Job 10: scene loading behind a progress screen, additive scenes and their items, first-activation loading.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneLoadingTests
{
    /// <summary>
    /// Each event and each scene build appends one line here ("start X", "p &lt;progress&gt;",
    /// "built X", "close X"), so the tests can check the order of events by comparing indexes.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Time.time stamps of the latest scene build and the latest close event; the first test checks
    /// the gap between them.
    /// </summary>
    float builtAt, closedAt;

    // A scene registered by name whose root object is named after it (its "item").
    GameObject[] Scenes(params string[] names)
    {
        // Slot k stays null until scene k is built, so a null entry means the scene has not loaded
        // yet, and a destroyed item also compares equal to null under Unity's object equality.
        var items = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // A copy of the loop index for the lambda, because the builders run later; capturing i
            // itself would make every builder see i == names.Length and index past the array.
            int k = i;
            Host.RegisterScene(names[k], () => { log.Add("built " + names[k]); builtAt = Time.time; items[k] = new GameObject(names[k]); });
        }
        // The array is returned while still empty and is filled by the builders as scenes load, so
        // the caller keeps a live view of which items exist.
        return items;
    }

    // The loading screen: a root kept across loads, as its IsDontDestory is set in the scene.
    static LoadLevelManager Loading(float speed)
    {
        // Created inactive so IsDontDestory and LoadingSpeed are already set when activation at
        // the end wakes the component, as if the values came from the scene.
        GameObject go = new GameObject("Loading");
        go.SetActive(false);
        var m = go.AddComponent<LoadLevelManager>();
        m.IsDontDestory = true;
        m.LoadingSpeed = speed;
        go.SetActive(true);
        return m;
    }

    // A state under root "Game" (with GameStateMediator), carrying action T.
    static T State<T>(string name, GameObject root = null) where T : GameStateAction
    {
        // Each call without a root makes a new "Game"; passing the same root puts several states
        // side by side under it.
        root = root ?? new GameObject("Game");
        var a = Scene.Make(name, root.transform, typeof(T), typeof(GameState)).GetComponent<T>();
        // The root gets its GameState and GameStateMediator only once, from the first state added
        // to it.
        if (root.GetComponent<GameState>() == null) { root.AddComponent<GameState>(); root.AddComponent<GameStateMediator>(); }
        return a;
    }

    /// <summary>
    /// Switches the parent's GameState to the child named like the given component's object.
    /// </summary>
    static void Enter(Component state) { state.transform.parent.GetComponent<GameState>().ChangeGameState(state.name); }

    /// <summary>
    /// Called only after the setup frames, so the log holds only the events of the load under test;
    /// these static listeners are cleared on the next Host.Reset by Scene's reset hook.
    /// </summary>
    void Listen()
    {
        LoadLevelManager.OnLoadingLevelStart += s => log.Add("start " + s);
        LoadLevelManager.OnLoadingLevelClose += s => { log.Add("close " + s); closedAt = Time.time; };
        LoadLevelManager.OnLoadingLevelProgress += p => log.Add("p " + p);
    }

    [Fact]
    public void LoadLevelActionLoadsBehindProgressAndActivatesAtOne()
    {
        Host.Reset();
        Scenes("Card");
        Loading(0.125f);
        var action = State<LoadLevelAction>("Go");
        action.LoadSceneName = "Card";
        action.ShowLoadUI = true;
        // Lets the loading screen and the state tree wake before listening starts.
        Host.RunFrames(5);
        Listen();
        Enter(action);
        Host.RunSeconds(2);

        // With speed 0.125 the bar is expected to report 0, 0.125, … 1, which is nine values (i =
        // 0..8), because 8 × 0.125 = 1.
        string[] bar = Enumerable.Range(0, 9).Select(i => "p " + i * 0.125f).ToArray();
        Assert.Equal(bar, log.Where(l => l.StartsWith("p ")));
        Assert.Contains("start Card", log);
        Assert.True(log.IndexOf("built Card") > log.IndexOf("p 1"), "activation held until the bar shows 1");
        // The "Game" root went with the old scene, while the "Loading" root survives because
        // IsDontDestory was set on it.
        Assert.Null(GameObject.Find("Game"));
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Equal("close Card", log.Last());
        // The screen is expected to close between 1 and 1.1 seconds after the scene was built.
        Assert.InRange(closedAt - builtAt, 1f, 1.1f);

        log.Clear();
        // A second load through the helper directly must show the same nine-step bar, with the
        // build second-to-last and only the close after it.
        LoadLevelHelper.LoadLevel("Card", true, true);
        Host.RunSeconds(2);
        Assert.Equal(bar, log.Where(l => l.StartsWith("p ")));
        Assert.Equal("built Card", log[log.Count - 2]);
    }

    [Fact]
    public void LoadingScreenShowsMovesAndMutesUntilClose()
    {
        Host.Reset();
        Scenes("Card");
        GameObject screen = Loading(0.125f).gameObject;
        GameObject panel = Scene.Make("Panel", screen.transform, typeof(LoadLevelActiveSelf));
        GameObject tip = Scene.Make("Tip", screen.transform);
        tip.SetActive(false);
        // The screen is hidden while the listener components get their fields, and it is shown
        // again once all of them are set.
        screen.SetActive(false);
        screen.AddComponent<LoadLevelActive>().targetGameObjects = new[] { tip };
        var move = screen.AddComponent<LoadLevelMovePosition>();
        move.target = tip.transform;
        move.targetClosePos = new Vector3(100, 0, 0);
        var sound = screen.AddComponent<SoundManager>();
        screen.AddComponent<LoadLevelDisableAudioListener>();
        screen.SetActive(true);
        Host.RunFrames(5);
        // A sound started before the load: it is expected to stop during the load and play again
        // after the close.
        AudioSource before = sound.Play(new AudioClip("a", 10));
        var xs = new List<float>();
        // Records the tip's x position at every progress event.
        LoadLevelManager.OnLoadingLevelProgress += p => xs.Add(tip.transform.localPosition.x);

        LoadLevelHelper.LoadLevel("Card", true, false);
        Host.RunSeconds(0.5f);
        Assert.True(panel.activeSelf && tip.activeSelf);
        Assert.False(before.isPlaying);
        AudioSource during = sound.Play(new AudioClip("b", 10));
        Assert.False(during.isPlaying);
        // Half a second in, the fifth-from-last sample is expected at x 50 and the latest at 99,
        // so the tip is still short of targetClosePos.x = 100 while the bar runs.
        Assert.Equal(new[] { 50f, 99f }, new[] { xs[xs.Count - 5], xs.Last() });

        // After one more second the load has closed: the panel and the tip are hidden, the tip
        // sits at 100, and both sounds play again.
        Host.RunSeconds(1);
        Assert.False(panel.activeSelf || tip.activeSelf);
        Assert.Equal(100, tip.transform.localPosition.x);
        Assert.True(before.isPlaying && during.isPlaying);

        // Removes the three listener components; the frame that follows lets the destruction take
        // effect before the next load.
        foreach (Component c in new Component[] { panel.GetComponent<LoadLevelActiveSelf>(), screen.GetComponent<LoadLevelActive>(), move })
            Object.Destroy(c); // destroyed parts hear no more
        Host.RunFrames(1);
        // With those components gone, a new load must leave visibility and position unchanged.
        LoadLevelHelper.LoadLevel("Card", true, false);
        Host.RunSeconds(0.5f);
        Assert.False(panel.activeSelf || tip.activeSelf);
        Assert.Equal(100, tip.transform.localPosition.x);
    }

    [Fact]
    public void UnforcedBarJumpsToOneOnceTheLoadIsDone()
    {
        Host.Reset();
        Scenes("Card");
        // Speed 0.01 would take 100 steps to reach 1, which makes any jump easy to see.
        Loading(0.01f).ForceDisplayProcess = false;
        Host.RunFrames(5);
        Listen();
        LoadLevelHelper.LoadLevel("Card", true, true);
        Host.RunSeconds(0.5f);
        // The entry just before the build is "p 1": once the load is done the bar goes straight to
        // 1 instead of creeping there.
        Assert.Equal("p 1", log[log.IndexOf("built Card") - 1]);
        // Fewer than 15 progress events in half a second, far below the 100 that 0.01 steps would
        // need.
        Assert.True(log.Count(l => l.StartsWith("p ")) < 15);
    }

    [Fact]
    public void WithoutLoadingScreenLoadsAtOnceSyncOrAsyncAndKeepsNextScene()
    {
        Host.Reset();
        GameObject[] items = Scenes("A", "B");
        // There is no loading screen in this test.
        var first = State<LoadLevelAction>("Go");
        first.LoadSceneName = "A";
        first.NextSceneName = "B";
        Enter(first);
        // A single frame is enough for the first load: A's item exists and "Game" is gone.
        Host.RunFrames(1);
        Assert.NotNull(items[0]);
        Assert.Null(GameObject.Find("Game"));

        var next = State<LoadLevelAction>("Next");
        // The name is left empty, so the test expects "B", the NextSceneName kept from the first
        // action, to load.
        next.LoadSceneName = "";
        next.ShowLoadUI = next.AsyncLoad = true;
        Enter(next);
        // After one frame B has not loaded yet; the async load needs Host.LoadFrames frames.
        Host.RunFrames(1);
        Assert.Null(items[1]);
        Host.RunFrames(Host.LoadFrames);
        // B is present and A's item is destroyed: B replaced A instead of loading beside it.
        Assert.True(items[1] && items[0] == null);
    }

    [Fact]
    public void AdditiveScenesLoadBesideAndTheirItemsGoOnLeaveAndClean()
    {
        Host.Reset();
        GameObject[] items = Scenes("Map", "Top", "Help");
        // "Game" carries a SceneManager and starts inactive, so every state and field is set
        // before it wakes.
        var game = new GameObject("Game", typeof(SceneManager));
        game.SetActive(false);
        var map = State<LoadLevelAdditiveAction>("ShowMap", game);
        map.LoadSceneName = "Map";
        var top = State<LoadLevelAdditiveAction>("ShowTop", game);
        top.LoadSceneName = "Top";
        // Only Top loads synchronously; Map and Help keep the default setting.
        top.AsyncLoad = false;
        var help = State<LoadLevelAdditiveAction>("Help", game);
        // The name is empty, yet the item "Help" is expected to load: the state's own name "Help"
        // is used.
        help.LoadSceneName = "";
        var clean = State<CleanSceneAction>("Clean", game);
        clean.KeepSceneNames = new[] { "Help" };
        game.SetActive(true);
        Enter(map); Enter(top); Enter(help);
        // One extra frame after Host.LoadFrames lets the async loads finish.
        Host.RunFrames(Host.LoadFrames + 1);
        // All three items exist and "Game" survives, so the additive loads kept the current scene.
        Assert.True(items.All(i => i) && game);

        // Leaving ShowMap removes only Map's item.
        map.GetComponent<GameState>().Leave();
        Host.RunFrames(1);
        Assert.True(items[0] == null && items[1]);
        Enter(clean);
        // Clean waits about a second: Top is still there at 0.9 s and gone by 1.1 s, while Help,
        // listed in KeepSceneNames, stays.
        Host.RunSeconds(0.9f);
        Assert.True(items[1]);
        Host.RunSeconds(0.2f);
        Assert.True(items[1] == null && items[2]);

        help.GetComponent<GameState>().Leave(); // the item named like its state goes, the state stays
        Host.RunFrames(1);
        Assert.True(items[2] == null && help);
    }

    [Fact]
    public void FirstActivateLoadsItsSceneWhileNotActivated()
    {
        Host.Reset();
        GameObject[] items = Scenes("Activate");
        var first = State<FirstActivateAction>("First");
        first.LoadSceneName = "Activate";
        Enter(first);
        // One frame after entering, the scene is already loaded.
        Host.RunFrames(1);
        Assert.True(items[0]);
    }

    [Fact]
    public void FirstActivatePromptLoadsAndShowsPromptForShowTime()
    {
        Host.Reset();
        GameObject[] items = Scenes("Activate");
        // The prompt button and its prompt object live under the loading screen root.
        Transform ui = Loading(0.01f).transform;
        var prompt = Scene.Make("Button", ui, typeof(FirstActivatePrompt)).GetComponent<FirstActivatePrompt>();
        prompt.LoadSceneName = "Activate";
        prompt.promptGO = Scene.Make("Prompt", ui);
        prompt.promptGO.SetActive(false);
        // After the click the prompt is shown for one second and then hidden again.
        prompt.showTime = 1;
        Host.RunFrames(1);
        Host.Click(prompt.gameObject);
        Host.RunFrames(1);
        Assert.True(items[0] && prompt.promptGO.activeSelf);
        Host.RunSeconds(1);
        Assert.False(prompt.promptGO.activeSelf);
    }
}
