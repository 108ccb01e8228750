// Jobs 19-21: pooled effects, recording from game states, and the small helpers and behaviours.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using JavaRec = cn.werec.core.WeRecHelper;

public class SmallPartsTests
{
    // A state tree built inactive, as a scene holds it before it wakes: Main > Rec > Prompt, Done.
    static GameState Tree(out GameObject main)
    {
        // The tree is built inactive so components added later are present when main is activated.
        main = new GameObject("Main");
        main.SetActive(false);
        main.AddComponent<GameStateUnique>();
        main.AddComponent<GameStateMediator>();
        GameObject rec = Scene.Make("Rec", main.transform, typeof(GameStateUnique));
        Scene.Make("Prompt", rec.transform, typeof(GameState));
        Scene.Make("Done", main.transform, typeof(GameState));
        // GetComponent<GameState> finds Rec's GameStateUnique, and callers use the returned object
        // as Rec.
        return rec.GetComponent<GameState>();
    }

    static GameObject Prefab(string path, params System.Type[] components)
    {
        // Besides being registered as a resource under its path, the prefab also exists as a plain
        // object in the scene.
        GameObject prefab = Scene.Make(path, null, components);
        Host.RegisterResource(path, prefab);
        return prefab;
    }

    [Fact]
    public void PooledEffectSpawnsOnEnterAndReturnsToThePoolForReuse()
    {
        Host.Reset();
        // Each spawned star should go back to the pool after 1 second.
        Prefab("FX/Star", typeof(PoolAutoDespawn)).GetComponent<PoolAutoDespawn>().delayTime = 1;
        var pools = new GameObject("Pools").AddComponent<PoolManagerHelper>();
        GameState rec = Tree(out GameObject main);
        var action = rec.gameObject.AddComponent<PoolCreateItemAction>();
        action.itemPath = "FX/Star";
        // Spawned instances are expected as children of this anchor.
        action.itemParent = Scene.Make("Anchor").transform;
        main.SetActive(true);
        Host.RunFrames(1);

        // Entering Rec spawns one active star at local zero under Anchor.
        GameStateHelper.ChangeGameState("/Main/Rec");
        Transform star = action.itemParent.GetChild(0);
        Assert.True(star.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, star.localPosition);
        // After 1.1 s, which is past the delayTime of 1, the star is back under the pool's
        // transform and inactive.
        Host.RunSeconds(1.1f);
        Assert.Equal(pools.transform, star.parent);
        Assert.False(star.gameObject.activeSelf);

        // Leaving Rec and entering it again reuses the same instance instead of making a new one.
        GameStateHelper.ChangeGameState("/Main/Done");
        GameStateHelper.ChangeGameState("/Main/Rec");
        Assert.Same(star, action.itemParent.GetChild(0));
        // DespaweAndGetInstance returns that same star and takes it out from under Anchor.
        Assert.Same(star, pools.DespaweAndGetInstance("FX/Star"));
        Assert.Equal(0, action.itemParent.childCount);
    }

    [Fact]
    public void PooledItemsSpawnOnEnableAndDespawnWhenHidden()
    {
        Host.Reset();
        // No path is set on the holder, yet child 0 exists right after Make: its component is
        // expected to spawn "FX/FX_All" when enabled.
        Prefab("FX/FX_All", typeof(PoolAutoDespawn));
        var pools = new GameObject("Pools").AddComponent<PoolManagerHelper>();
        GameObject holder = Scene.Make("Holder", null, typeof(PoolCreateItemOnEnable));
        Transform fx = holder.transform.GetChild(0);
        holder.SetActive(false);
        Host.RunFrames(1); // taken back once the hiding is over
        Assert.Equal(pools.transform, fx.parent);
        holder.SetActive(true);
        Assert.Same(fx, holder.transform.GetChild(0));
        // An unregistered path yields null.
        Assert.Null(pools.Spawn("FX/Missing", holder.transform));
        // The third argument names the spawned instance.
        Assert.Equal("Named", pools.Spawn("FX/FX_All", holder.transform, "Named").name);
    }

    static GameState RecordingStates(out GameObject main, out WeRecStartRecordingAction start, out GameObject button)
    {
        GameState rec = Tree(out main);
        button = Scene.Make("Button");
        main.SetActive(false);
        // The start action sits on Rec and is wired to the button; after MinRecordTime 1 s, a
        // click moves to "/Main/Done".
        start = rec.gameObject.AddComponent<WeRecStartRecordingAction>();
        start.targetEventTriggerGO = button;
        start.GameStateNames = new[] { "/Main/Done" };
        start.MinRecordTime = 1;
        main.SetActive(true);
        Host.RunFrames(1);
        return rec;
    }

    [Fact]
    public void RecordingStartsOnEnterAndAnEarlyClickPrompts()
    {
        Host.Reset();
        // The platform is set to Android so the recorder runs; the next test leaves it unset and
        // expects no recording.
        Host.Platform = RuntimePlatform.Android;
        WeRecHelper.setMinRecDuration(0);
        GameState rec = RecordingStates(out GameObject main, out WeRecStartRecordingAction start, out GameObject button);
        GameStateHelper.ChangeGameState("/Main/Rec");
        Assert.True(JavaRec.Recording);

        // A click within the first second opens the Prompt under Rec instead of going on.
        Host.Click(button);
        Assert.True(GameStateHelper.GetGameState("/Main/Rec/Prompt").Active);
        // After 1.1 s, past MinRecordTime, the same click moves to Done.
        Host.RunSeconds(1.1f);
        Host.Click(button);
        Assert.True(GameStateHelper.GetGameState("/Main/Done").Active);

        var stop = GameStateHelper.GetGameState("/Main/Done").gameObject.AddComponent<WeRecStopRecordingAction>();
        // Enter is called directly on the stop action, without a state change.
        stop.Enter();
        Assert.False(JavaRec.Recording);
        var plugin = Scene.Make("Plugin", null, typeof(WeRecStartWeRecPluginAction));
        Host.Click(plugin);
        Assert.True(JavaRec.PluginStarted);
    }

    [Fact]
    public void RecordingActionsLeaveTheRecorderAloneOffAndroid()
    {
        Host.Reset();
        // The platform keeps its value from Host.Reset, and the same entry is expected to start no
        // recording.
        RecordingStates(out GameObject main, out WeRecStartRecordingAction start, out GameObject button);
        GameStateHelper.ChangeGameState("/Main/Rec");
        Assert.False(JavaRec.Recording);
    }

    [Fact]
    public void WeRecInitInstantiatesTheAndroidPrefabUnderItself()
    {
        Host.Reset();
        GameObject prefab = Prefab("WeRec", typeof(WeRec_Android));
        var init = new GameObject("Init").AddComponent<WeRecInit>();
        init.androidPrefab = prefab;
        Host.RunFrames(1);
        // The prefab is expected to be instantiated as a child of Init.
        Assert.NotNull(init.transform.GetChild(0).GetComponent<WeRec_Android>());
    }

    [Fact]
    public void SmallBehavioursTurnDestroyKeepAndMove()
    {
        Host.Reset();
        var rotate = new GameObject("Rotate").AddComponent<AutoRotate>();
        // A rate of 1 on y is expected to give 10 degrees after 0.2 s of host time.
        rotate.eulerAngles = new Vector3(0, 1, 0);
        var doomed = new GameObject("Doomed").AddComponent<DestroySelf>();
        doomed.DelayTime = 0.5f;
        GameObject root = Scene.Make("Root");
        var mover = Scene.Make("Mover", Scene.Make("Middle", root.transform).transform, typeof(MoveSelfToRoot)).GetComponent<MoveSelfToRoot>();
        mover.DelayTime = 0.5f;
        GameObject kept = Scene.Make("Kept", null, typeof(DontDestory));
        // At 0.2 s the object with DelayTime 0.5 still exists; at 0.6 s it is gone and the mover
        // has been moved under Root.
        Host.RunSeconds(0.2f);
        Assert.Equal(10, rotate.transform.localEulerAngles.y, 3);
        Assert.True(doomed != null);
        Host.RunSeconds(0.4f);
        Assert.True(doomed == null);
        Assert.Equal(root.transform, mover.transform.parent);

        Host.RegisterScene("Next", () => { });
        // Loading another scene destroys Root but keeps the object with DontDestory.
        Application.LoadLevel("Next");
        Host.RunFrames(1);
        Assert.True(kept != null);
        Assert.True(root == null);
    }

    [Fact]
    public void BatCreatePutsThePrefabUnderEveryMatchAndHidesItsMesh()
    {
        Host.Reset();
        Prefab("Fx/Glow");
        GameObject root = Scene.Make("Model");
        root.SetActive(false);
        // The nested object carries a MeshRenderer; the test expects it to be the one match for
        // the prefab.
        GameObject eye = Scene.Make("Eye_XXXXXX", Scene.Make("Head", root.transform).transform, typeof(MeshRenderer));
        var bat = root.AddComponent<BatCreateToMacthObject>();
        bat.PrefabPath = "Fx/Glow";
        bat.CreateLocalPosition = new Vector3(0, 1, 0);
        root.SetActive(true);
        Host.RunFrames(1);
        Assert.Equal(1, eye.transform.childCount);
        Assert.Equal(new Vector3(0, 1, 0), eye.transform.GetChild(0).localPosition);
        Assert.False(eye.GetComponent<MeshRenderer>().enabled);
        // Head itself gets no copy; only the matched object does.
        Assert.Equal(1, root.transform.Find("Head").childCount);
    }

    [Fact]
    public void MaterialAnimationShowsEachMaterialInTurn()
    {
        Host.Reset();
        GameObject board = Scene.Make("Board");
        board.SetActive(false);
        board.AddComponent<MeshRenderer>();
        var anim = board.AddComponent<MaterialAnimation>();
        anim.defaultMaterial = new Material { name = "Glow" };
        anim.materials = new[] { new Material { name = "A" }, new Material { name = "B" } };
        anim.isLoop = false;
        anim.startDelayTime = 0.1f;
        anim.targetAnimation = board.AddComponent<Animation>();
        anim.targetAnimation.AddClip(new AnimationClip("Take 001", 1), "Take 001");
        board.SetActive(true);
        // The waits add up to 0, 0.2, 0.5, 1.05 and 1.15 s of host time, and at each of these
        // times the named material is expected.
        string[] seen = { "Glow", "A", "B", "Glow", "A" };
        float[] at = { 0, 0.2f, 0.3f, 0.55f, 0.1f };
        for (int i = 0; i < seen.Length; i++)
        {
            Host.RunSeconds(at[i]);
            Assert.Equal(seen[i], board.renderer.sharedMaterial.name);
        }
    }

    [Fact]
    public void AnimationSpeedUrlButtonAndFrameAnimation()
    {
        Host.Reset();
        GameObject model = Scene.Make("Model");
        model.SetActive(false);
        var speed = model.AddComponent<AnimationSpeedController>();
        // No Animation is added by hand, so adding the controller must have brought one with it.
        model.GetComponent<Animation>().AddClip(new AnimationClip("Take 001", 1), "Take 001");
        speed.AnimationSpeed = 2;
        model.SetActive(true);
        Host.RunFrames(1);
        Assert.Equal(2, model.GetComponent<Animation>()["Take 001"].speed);
        // Besides the speed, the clip is expected to be set to loop.
        Assert.Equal(WrapMode.Loop, model.GetComponent<Animation>()["Take 001"].wrapMode);

        GameObject link = Scene.Make("Link", null, typeof(Button));
        link.SetActive(false);
        link.AddComponent<UIOpenUrl>().url = "http://example.invalid/cards";
        link.SetActive(true);
        Host.Click(link);
        // The click is expected to open exactly the configured URL once.
        Assert.Equal(new[] { "http://example.invalid/cards" }, Host.OpenedUrls);

        var frames = new GUIFrameAnimation();
        var images = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        for (int i = 0; i < 4; i++)
        {
            Host.Frame();
            frames.DrawFrameAnimation(images, new Rect(0, 0, 1, 1), true);
        }
        // Over four frames with two images, the first recorded draw is images[1].
        Assert.Same(images[1], Host.Drawn[0].Value);
    }

    [Fact]
    public void MathAndTransformHelpers()
    {
        Host.Reset();
        // LoopClamp wraps around: 1.2 past the max of 1 becomes -1, -1.2 below the min becomes 1,
        // and an in-range 0.5 stays unchanged.
        Assert.Equal(-1, MathHelper.LoopClamp(1.2f, -1, 1));
        Assert.Equal(1, MathHelper.LoopClamp(-1.2f, -1, 1));
        Assert.Equal(0.5f, MathHelper.LoopClamp(0.5f, -1, 1));
        // A pitch of 270 normalizes to -90.
        Assert.Equal(-90, MathHelper.NormalizePitch(270));
        GameObject parent = Scene.Make("Parent");
        GameObject child = Scene.Make("Child", parent.transform);
        Scene.Make("Grandchild", child.transform);
        Assert.Same(child, TransformHelper.FindGameObjectInChild(parent.transform, "Child"));
        // Grandchild is not found, so IsExistGameObjectInChild looks only at direct children.
        Assert.False(TransformHelper.IsExistGameObjectInChild(parent.transform, "Grandchild"));
    }
}
