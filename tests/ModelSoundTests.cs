/*
 * Feeds image-target status changes from the targets built by Ar() through MyTrackableEventManager
 * into per-card child states of Tracking. It then checks which model MultiModelManager shows,
 * parents and selects, and which clip is on SoundManager's mutex source. Managers() registers the
 * clips and model prefabs, and the shared static targets map is refilled on every Ar() call. The
 * remaining tests drive ModelManager, ModelShowController paging, language buttons, FaYinAction,
 * MiDanController and SoundManager on small scenes of their own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using S = Vuforia.TrackableBehaviour.Status;

// Jobs 13-14: models per card and pronunciation sounds, found and lost through the Vuforia stand-in.
public class ModelSoundTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from Host.Reset().
    /// </summary>
    public ModelSoundTests() { Host.Reset(); }

    /// <summary>
    /// Maps each card name to its image target; it is static, so it outlives a test, and only Ar()
    /// clears and fills it.
    /// </summary>
    static readonly Dictionary<string, TrackableBehaviour> targets = new Dictionary<string, TrackableBehaviour>();

    // Managers on one object, clips "Sound/<card>CN|EN|FX|JS" of 2 s, prefab models "Model/<card>".
    static GameObject Managers(params Type[] more)
    {
        foreach (string card in new[] { "Cat", "Dog", "MiDan" })
        {
            // The 2 s length is what later waits of 2.1 s rely on to let a clip finish.
            foreach (string t in new[] { "CN", "EN", "FX", "JS" }) Host.RegisterResource("Sound/" + card + t, new AudioClip(card + t, 2f));
            Host.RegisterResource("Model/" + card, new GameObject(card));
        }
        var go = Scene.Make("Managers", null, typeof(FaYinManager), typeof(SoundManager));
        foreach (Type t in more) go.AddComponent(t);
        return go;
    }

    // The AR scene: Main (unique, auto-enters and can re-enter Tracking) > Tracking (MyTrackableEnableAction) > a state per card;
    // a scene model "Cat" under MultiModelManager, the others from prefabs; image targets with their handlers.
    static MultiModelManager Ar()
    {
        var em = Managers(typeof(MyTrackableEventManager)).GetComponent<MyTrackableEventManager>();
        // The event manager gets the tracking state's path and an ARCamera parent with a Camera
        // child before any state or target exists.
        em.TrackingParentStateName = "/Main/Tracking";
        em.ARCameraParent = Scene.Make("ARCamera").transform;
        em.ARCameraChild = Scene.Make("Camera", em.ARCameraParent).transform;
        var mm = Scene.Make("Models");
        Scene.Make("Cat", mm.transform).SetActive(false);
        var main = Scene.Make("Main");
        // Main is kept inactive while states, targets and components are added, so nothing under
        // it starts until SetActive(true) below finds the hierarchy complete.
        main.SetActive(false);
        var tracking = Scene.Make("Tracking", main.transform, typeof(GameStateUnique), typeof(MyTrackableEnableAction));
        targets.Clear();
        foreach (string card in new[] { "Cat", "Dog", "MiDan" })
        {
            // Each card gets a state under Tracking and a separate root image target, both named
            // after the card; the assertions match a found target to its state by that shared
            // name.
            Scene.Make(card, tracking.transform, typeof(GameState), typeof(NoNeedActivate));
            var b = Scene.Make(card, null, typeof(ImageTargetBehaviour), typeof(MyTrackableEventHandler)).GetComponent<ImageTargetBehaviour>();
            b.TrackableName = card;
            targets[card] = b;
        }
        main.AddComponent<GameStateUnique>().CanReEnter = true;
        main.AddComponent<EnterGameStateAction>().GameStateNames = new[] { "Tracking" };
        main.AddComponent<GameStateMediator>().isAutoEnter = true;
        main.SetActive(true);
        // Added once Main is live; one frame then runs so all components have started before any
        // target status changes.
        var m = mm.AddComponent<MultiModelManager>();
        Host.RunFrames(1);
        return m;
    }

    static GameState Tracking() { return GameStateHelper.GetGameState("/Main/Tracking"); }
    static GameObject Model(string card) { return UnitySingleton<MultiModelManager>.Instance.allModelObjects[card]; }
    /// <summary>
    /// Returns the name of the clip on the last mutex source while it is playing. It returns null
    /// when there is no such source or the source has stopped, for example once a 2 s clip has run
    /// out.
    /// </summary>
    static string Playing()
    {
        AudioSource s = UnitySingleton<SoundManager>.Instance.LastPlayMutex;
        return s != null && s.isPlaying ? s.clip.name : null;
    }

    /// <summary>
    /// Finding Cat plays CatCN and selects its model; finding Dog, even as only DETECTED, takes
    /// over both. Losing Dog hides its model, stops the sound, hands the selection back to the
    /// still-found Cat and leaves Tracking active with no entered child. Finding Dog again reuses
    /// the same model object.
    /// </summary>
    [Fact]
    public void ModelsFollowTheCardsFoundAndLost()
    {
        MultiModelManager m = Ar();
        targets["Cat"].SetStatus(S.TRACKED);
        Assert.Equal("Cat", Tracking().LastEnterState.name);
        Assert.True(Model("Cat").activeSelf && Model("Cat").transform.parent == targets["Cat"].transform);
        Assert.Same(Model("Cat").transform, m.CurrentSelectTransform);
        Assert.Equal("CatCN", Playing());

        targets["Dog"].SetStatus(S.DETECTED);
        GameObject dog = Model("Dog");
        Assert.True(dog.activeSelf && dog.transform.parent == targets["Dog"].transform);
        Assert.Same(dog.transform, m.CurrentSelectTransform);
        Assert.Equal("DogCN", Playing());

        targets["Dog"].SetStatus(S.NOT_FOUND);
        Assert.False(dog.activeSelf);
        Assert.Null(Playing());
        Assert.Same(Model("Cat").transform, m.CurrentSelectTransform);
        Assert.Null(Tracking().LastEnterState);
        Assert.True(Tracking().Active && Model("Cat").activeSelf);

        targets["Dog"].SetStatus(S.TRACKED);
        Assert.Same(dog, Model("Dog"));
        Assert.True(dog.activeSelf);
        targets["Dog"].SetStatus(S.EXTENDED_TRACKED); // reported as found again
        Assert.True(dog.activeSelf && dog.transform.parent == targets["Dog"].transform);
    }

    /// <summary>
    /// MiDan shows its model but does not take the selection from a found card; Cat's JS clip plays
    /// instead. Only when no card is selected does finding MiDan select its model and play MiDanCN.
    /// </summary>
    [Fact]
    public void MiDanKeepsTheSelectionAndTheOthersTalk()
    {
        MultiModelManager m = Ar();
        targets["Cat"].SetStatus(S.TRACKED);
        targets["MiDan"].SetStatus(S.TRACKED);
        Assert.True(Model("MiDan").activeSelf);
        Assert.Equal("Cat", m.CurrentSelectTransform.name);
        Assert.Equal("CatJS", Playing());
        targets["MiDan"].SetStatus(S.NOT_FOUND);
        Assert.Equal("Cat", m.CurrentSelectTransform.name);
        targets["Cat"].SetStatus(S.NOT_FOUND);
        Assert.Null(m.CurrentSelectTransform);
        targets["MiDan"].SetStatus(S.TRACKED);
        Assert.Same(Model("MiDan").transform, m.CurrentSelectTransform);
        Assert.Equal("MiDanCN", Playing());
    }

    /// <summary>
    /// After SetAutoLost(false), NOT_FOUND leaves the Cat model showing; it is hidden only when
    /// another card, here Dog, is found.
    /// </summary>
    [Fact]
    public void ACardLostWithoutAutoLostIsSweptAtTheNextFind()
    {
        Ar();
        targets["Cat"].SetStatus(S.TRACKED);
        UnitySingleton<MyTrackableEventManager>.Instance.SetAutoLost(false);
        targets["Cat"].SetStatus(S.NOT_FOUND);
        Assert.True(Model("Cat").activeSelf);
        targets["Dog"].SetStatus(S.TRACKED);
        Assert.False(Model("Cat").activeSelf);
        Assert.True(Model("Dog").activeSelf);
    }

    /// <summary>
    /// ModelManager shows the child of Models named like the entered Tracking state, hides the
    /// previous one and plays that card's CN clip. Once Models is destroyed and a frame has run,
    /// entering Cat again leaves DogCN playing.
    /// </summary>
    [Fact]
    public void ModelManagerShowsTheModelOfTheTrackingState()
    {
        Managers(typeof(MyTrackableEventManager));
        var main = Scene.Make("Main");
        main.SetActive(false);
        var tracking = Scene.Make("Tracking", main.transform);
        Scene.Make("Cat", tracking.transform, typeof(GameState));
        Scene.Make("Dog", tracking.transform, typeof(GameState));
        tracking.AddComponent<GameStateUnique>();
        tracking.AddComponent<GameStateMediator>();
        main.AddComponent<GameState>();
        main.SetActive(true);
        var models = Scene.Make("Models");
        foreach (string card in new[] { "Cat", "Dog" }) Scene.Make(card, models.transform).SetActive(false);
        models.AddComponent<ModelManager>();
        Host.RunFrames(1);

        // Main has no auto-entering mediator, so each card state is entered here by path.
        GameStateHelper.ChangeGameState("Tracking/Cat");
        Assert.True(models.transform.Find("Cat").gameObject.activeSelf);
        Assert.Equal("CatCN", Playing());
        GameStateHelper.ChangeGameState("Tracking/Dog");
        Assert.False(models.transform.Find("Cat").gameObject.activeSelf);
        Assert.True(models.transform.Find("Dog").gameObject.activeSelf);
        Assert.Equal("DogCN", Playing());
        UnityEngine.Object.Destroy(models); // a destroyed manager hears no more
        Host.RunFrames(1);
        GameStateHelper.ChangeGameState("Tracking/Cat");
        Assert.Equal("DogCN", Playing());
    }

    /// <summary>
    /// ModelShowController treats its GameState children as pages, and by 0.2 s after activation
    /// the first child, A, is entered. Prev from A wraps to C and leaves A inactive. Next from C
    /// wraps to A, and Next again moves on to B.
    /// </summary>
    [Fact]
    public void ModelShowControllerPagesAndWraps()
    {
        var go = Scene.Make("Show");
        go.SetActive(false);
        foreach (string s in new[] { "A", "B", "C" }) Scene.Make(s, go.transform, typeof(GameState));
        var next = Scene.Make("Next", null, typeof(Button));
        var prev = Scene.Make("Prev", null, typeof(Button));
        var c = go.AddComponent<ModelShowController>();
        c.NextModelButton = next.GetComponent<Button>();
        c.PrevModelButton = prev.GetComponent<Button>();
        go.SetActive(true);
        Host.RunSeconds(0.2f);
        Assert.Equal("A", c.LastEnterState.name);
        Host.Click(prev);
        Assert.Equal("C", c.LastEnterState.name);
        Assert.False(go.transform.Find("A").GetComponent<GameState>().Active);
        Host.Click(next);
        Assert.Equal("A", c.LastEnterState.name);
        Host.Click(next);
        Assert.Equal("B", c.LastEnterState.name);
    }

    static GameObject SoundButton(FaYinManager.Type type)
    {
        var b = Scene.Make(type.ToString(), null, typeof(FaYinOnClick));
        b.GetComponent<FaYinOnClick>().type = type;
        return b;
    }

    /// <summary>
    /// A language button changes the language for the selected card, and the choice carries over:
    /// after EN, finding Dog plays DogEN rather than DogCN. JS then replaces it, and losing Dog
    /// stops it.
    /// </summary>
    [Fact]
    public void SoundButtonsSetTheLanguageOfTheSelectedCard()
    {
        Ar();
        GameObject en = SoundButton(FaYinManager.Type.EN), js = SoundButton(FaYinManager.Type.JS);
        Host.RunFrames(1);
        targets["Cat"].SetStatus(S.TRACKED);
        Host.Click(en);
        Assert.Equal("CatEN", Playing());
        targets["Dog"].SetStatus(S.TRACKED);
        Assert.Equal("DogEN", Playing());
        Host.Click(js);
        Assert.Equal("DogJS", Playing());
        targets["Dog"].SetStatus(S.NOT_FOUND);
        Assert.Null(Playing());
    }

    /// <summary>
    /// FaYinAction plays CatCN as state Cat is entered, and the EN button switches it to CatEN.
    /// After leaving for Menu and waiting 2.1 s, past the 2 s clip, the CN button plays nothing, so
    /// no Cat clip follows once its state is left.
    /// </summary>
    [Fact]
    public void FaYinActionPlaysItsCardUntilLeave()
    {
        Managers();
        var root = Scene.Make("Root");
        root.SetActive(false);
        Scene.Make("Cat", root.transform, typeof(GameState), typeof(FaYinAction));
        Scene.Make("Menu", root.transform, typeof(GameState));
        root.AddComponent<GameStateUnique>();
        root.SetActive(true);
        GameObject cn = SoundButton(FaYinManager.Type.CN), en = SoundButton(FaYinManager.Type.EN);
        Host.RunFrames(1);
        var state = root.GetComponent<GameStateUnique>();
        state.ChangeGameState("Cat");
        Assert.Equal("CatCN", Playing());
        Host.Click(en);
        Assert.Equal("CatEN", Playing());
        state.ChangeGameState("Menu");
        Host.RunSeconds(2.1f);
        Host.Click(cn);
        Assert.Null(Playing());
    }

    /// <summary>
    /// IsTalk is set while a MiDan clip plays and cleared once the 2 s clip ends. A mouse-up sets
    /// IsRun for DanceTime, 1 s here: true at 0.5 s, false by 1.1 s. Deactivating MiDan during a
    /// clip stops the sound.
    /// </summary>
    [Fact]
    public void MiDanTalksWhileItsStoryPlaysAndDances()
    {
        Managers();
        var go = Scene.Make("MiDan", null, typeof(Animator), typeof(MiDanController));
        var anim = go.GetComponent<Animator>();
        go.GetComponent<MiDanController>().DanceTime = 1f;
        Host.RunFrames(1);
        UnitySingleton<FaYinManager>.Instance.PlaySoundJS("MiDan");
        Host.RunFrames(2);
        Assert.True(anim.GetBool("IsTalk"));
        Host.RunSeconds(2.1f);
        Assert.False(anim.GetBool("IsTalk"));

        Host.MouseUp(go);
        Host.RunSeconds(0.5f);
        Assert.True(anim.GetBool("IsRun"));
        Host.RunSeconds(0.6f);
        Assert.False(anim.GetBool("IsRun"));

        UnitySingleton<FaYinManager>.Instance.PlaySoundJS("MiDan");
        go.SetActive(false);
        Assert.Null(Playing());
    }

    /// <summary>
    /// PlayMutex reuses one source: playing b after a returns the same source, now holding b, while
    /// Play(c) gets its own source that keeps playing. OnBeginPlayAudio fires for each start in
    /// call order, so that source is listed twice. PauseAll(true) holds both through 3 s, longer
    /// than the clips, and PauseAll(false) resumes them. Stop(c) stops only c.
    /// </summary>
    [Fact]
    public void SoundManagerKeepsOneMutexSound()
    {
        var sm = Scene.Make("Sound", null, typeof(SoundManager)).GetComponent<SoundManager>();
        var begun = new List<AudioSource>();
        sm.OnBeginPlayAudio += begun.Add;
        AudioClip a = new AudioClip("a", 2), b = new AudioClip("b", 2), c = new AudioClip("c", 2);
        AudioSource sa = sm.PlayMutex(a), sc = sm.Play(c), sb = sm.PlayMutex(b);
        Assert.Same(sa, sb);
        Assert.Same(sb, sm.LastPlayMutex);
        Assert.True(sb.isPlaying && sb.clip == b && sc.isPlaying);
        Assert.Equal(new[] { sa, sc, sb }, begun);
        sm.PauseAll(true);
        Host.RunSeconds(3);
        Assert.False(sb.isPlaying || sc.isPlaying);
        sm.PauseAll(false);
        Assert.True(sb.isPlaying && sc.isPlaying);
        sm.Stop(c);
        Assert.True(sb.isPlaying && !sc.isPlaying);
    }
}
