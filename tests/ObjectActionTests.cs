// Job 9: actions on objects, run as GameStateActions on states under a root with GameStateMediator.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectActionTests
{
    /// <summary>
    /// Shared by Act and Begin and created only when null, so every Act call in a test adds to one
    /// root that Begin then finishes.
    /// </summary>
    static GameObject root;

    // An action on the named state under root "Acts" (inactive until Begin, as a scene loads whole).
    static T Act<T>(string state) where T : Component
    {
        if (root == null) { root = new GameObject("Acts"); root.SetActive(false); }
        Transform s = root.transform.Find(state);
        // An existing child of that name is reused, so several Act calls with the same state stack
        // their actions on one GameObject.
        return (s != null ? s.gameObject : Scene.Make(state, root.transform)).AddComponent<T>();
    }

    /// <summary>
    /// Adds an empty Idle state, a GameState on every child, and a GameStateUnique and an
    /// auto-entering GameStateMediator on the root. It then activates the root so all parts start
    /// together, and one frame lets them finish starting.
    /// </summary>
    static void Begin()
    {
        Scene.Make("Idle", root.transform);
        foreach (Transform c in root.transform) c.gameObject.AddComponent<GameState>();
        root.AddComponent<GameStateUnique>();
        root.AddComponent<GameStateMediator>().isAutoEnter = true;
        root.SetActive(true);
        Host.RunFrames(1);
    }

    static void Go(string state) { GameStateHelper.ChangeGameState("/Acts/" + state); }

    /// <summary>
    /// Entering A applies its actions at once, except the delayed target: the spinner is disabled,
    /// fog turns on and the image shows s1. The target appears only between 0.4 s and 0.6 s, from
    /// its 0.5 s DelayShow. Moving to Model undoes each: target hidden, spinner enabled, fog off
    /// (resetWhenExit) and s0 back (restoreWhenLeave).
    /// </summary>
    [Fact]
    public void ObjectActions_SetOnEnterAndUndoOnLeave()
    {
        Host.Reset();
        RenderSettings.fog = false;
        var target = new GameObject("Target");
        target.SetActive(false);
        var show = Act<ActiveGameObjectAction>("A");
        show.TargetObjects = new[] { target };
        show.DelayShow = 0.5f;
        var spin = new GameObject("Spin").AddComponent<AutoRotate>();
        spin.eulerAngles = Vector3.up;
        var off = Act<DisableCompentAction>("A");
        off.BehaviourObject = spin.gameObject;
        off.BehaviourName = "AutoRotate";
        var fog = Act<FogActiveAction>("A");
        fog.enable = fog.resetWhenExit = true;
        var image = new GameObject("Image").AddComponent<Image>();
        Sprite s0 = image.sprite = new Sprite(), s1 = new Sprite();
        var sprite = Act<UIImageChangeSpriteAction>("A");
        sprite.targetImage = image;
        sprite.newSprite = s1;
        sprite.restoreWhenLeave = true;
        var model = Act<ModelShowAction>("Model");
        Begin();
        Assert.False(model.gameObject.activeSelf);

        Go("A");
        float turned = spin.transform.localEulerAngles.y;
        Host.RunSeconds(0.4f);
        Assert.False(target.activeSelf);
        Assert.True(!spin.enabled && RenderSettings.fog && image.sprite == s1);
        Assert.Equal(turned, spin.transform.localEulerAngles.y); // a disabled behaviour gets no FixedUpdate
        Host.RunSeconds(0.2f);
        Assert.True(target.activeSelf);

        Go("Model");
        Assert.True(model.gameObject.activeSelf);
        Assert.True(!target.activeSelf && spin.enabled && !RenderSettings.fog && image.sprite == s0);
        Go("Idle");
        Assert.False(model.gameObject.activeSelf);
    }

    [Fact]
    public void ActiveAndDisactive_CyclesLoopCountTimes_ForeverAtZero_ByClipLength()
    {
        Host.Reset();
        // Each call adds one more action to the shared Loop state, with its own inactive target,
        // 0.5 s show and hide delays and the given LoopCount.
        T Loop<T>(int count) where T : ActiveAndDisactiveAction
        {
            var a = Act<T>("Loop");
            a.TargetObjects = new[] { new GameObject("T") };
            a.TargetObjects[0].SetActive(false);
            a.DelayShow = a.DelayHide = 0.5f;
            a.LoopCount = count;
            return a;
        }
        var byClip = Loop<ActiveAndDisactiveByAnimationAction>(0);
        byClip.TargetAnimation = byClip.TargetObjects[0].AddComponent<Animation>();
        byClip.TargetAnimation.AddClip(new AnimationClip("Take 001", 2f), "Take 001");
        var acts = new ActiveAndDisactiveAction[] { Loop<ActiveAndDisactiveAction>(2), Loop<ActiveAndDisactiveAction>(0), Loop<ActiveAndDisactiveByAnimationAction>(0), byClip };
        Begin();

        Go("Loop");
        var traces = new string[4];
        // Samples fall at 0.25, 0.75, ... 3.25 s, midway between the 0.5 s switch points, so no
        // sample lands on an edge.
        Host.RunSeconds(0.25f);
        for (int i = 0; i < 7; i++, Host.RunSeconds(0.5f))
            for (int k = 0; k < 4; k++) traces[k] += acts[k].TargetObjects[0].activeSelf ? "+" : "-";
        // LoopCount 2 shows twice, then stays hidden. A count of 0 repeats every second, also for
        // the by-animation action with no animation set. With the 2 s clip the second show moves
        // from 1.5 s to 2.5 s, so one cycle spans the clip length.
        Assert.Equal(new[] { "-+-+---", "-+-+-+-", "-+-+-+-", "-+---+-" }, traces);
    }

    /// <summary>
    /// Entering A sets the cube's color, puts ReplaceMaterial on the ball and returns the box to
    /// (1,2,3), undoing the (9,9,9) move made after start-up. The move to (0,4,0) starts after 0.5
    /// s. At 1 s, y lies between 2 and 4 with no completion logged; by 1.6 s the box is at (0,4,0)
    /// and OnMoveComplete is logged.
    /// </summary>
    [Fact]
    public void MaterialAndPositionActions_ApplyOnEnter_MoveCompletes()
    {
        Host.Reset();
        var cube = new GameObject("Cube");
        cube.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        var paint = Act<MaterialSetColorAction>("A");
        paint.TargetObject = cube;
        paint.NameID = "_Color";
        paint.TargetColor = new Color(1, 0, 0, 1);
        var ball = new GameObject("Ball");
        ball.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        var swap = Act<MaterialReplaceAction>("A");
        swap.TargetObject = ball;
        swap.ReplaceMaterial = new Material();
        var box = new GameObject("Box");
        box.transform.position = new Vector3(1, 2, 3);
        Act<ResetPositionAction>("A").target = box;
        var move = Act<MovePositionAction>("A");
        move.MoveTarget = box;
        move.MoveToPosition = new Vector3(0, 4, 0);
        move.MoveDelay = 0.5f;
        Begin();
        box.transform.position = new Vector3(9, 9, 9);

        Go("A");
        Assert.Equal(paint.TargetColor, cube.renderer.material.GetColor("_Color"));
        Assert.Same(swap.ReplaceMaterial, ball.renderer.sharedMaterial);
        Assert.Equal(new Vector3(1, 2, 3), box.transform.position);
        Host.RunSeconds(1f);
        Assert.InRange(box.transform.localPosition.y, 2.1f, 3.9f);
        Assert.DoesNotContain("MovePositionAction OnMoveComplete", Host.Log);
        Host.RunSeconds(0.6f);
        Assert.Equal(new Vector3(0, 4, 0), box.transform.localPosition);
        Assert.Contains("MovePositionAction OnMoveComplete", Host.Log);
    }

    /// <summary>
    /// On entering, msg is shown and the panel opens; leaving hides the panel and empties the text.
    /// While ActivateHelper.LastPromptMsg is set, its text is shown in place of msg.
    /// </summary>
    [Fact]
    public void PromptAction_ShowsMsg_UnlessLastPromptMsgIsSet()
    {
        Host.Reset();
        var pm = new GameObject("Prompt").AddComponent<PromptManager>();
        pm.panel = new GameObject("Panel");
        pm.panel.SetActive(false);
        pm.text = pm.panel.AddComponent<Text>();
        Act<PromptAction>("A").msg = "Scan a card";
        Begin();
        // LastPromptMsg is static, so it is cleared before use and reset right after the second
        // enter to keep it out of later tests.
        ActivateHelper.LastPromptMsg = null;

        Go("A");
        Assert.True(pm.panel.activeSelf);
        Assert.Equal("Scan a card", pm.text.text);
        Go("Idle");
        Assert.False(pm.panel.activeSelf);
        Assert.Equal("", pm.text.text);
        ActivateHelper.LastPromptMsg = "Activated";
        Go("A");
        ActivateHelper.LastPromptMsg = null;
        Assert.Equal("Activated", pm.text.text);
    }

    /// <summary>
    /// The item stays blank until its 0.5 s DelayTime passes: nothing is drawn at 0.4 s, and the
    /// texture is drawn once by 0.7 s. The rectangle keeps the 200x100 texture's 2:1 shape with a
    /// width of 32 to 256, and the splat clip plays on a SoundManager source. Leaving for Idle
    /// hides the item, so nothing is drawn a frame later.
    /// </summary>
    [Fact]
    public void CameraSplat_DrawnAfterDelayWhileActive_KeepsAspect_PlaysClip()
    {
        Host.Reset();
        var sound = new GameObject("Sound").AddComponent<SoundManager>();
        var tex = new Texture2D(200, 100);
        var splat = Act<CameraSplatEffectAction>("Splat");
        splat.splatTextures = new[] { tex };
        splat.effectClip = new AudioClip("splat", 1f);
        var item = new GameObject("Item");
        item.SetActive(false);
        item.AddComponent<CameraSplatEffectItem>().DelayTime = 0.5f;
        Act<ActiveGameObjectAction>("Splat").TargetObjects = new[] { item };
        Begin();

        Go("Splat");
        Host.RunSeconds(0.4f);
        Assert.Empty(Host.Drawn);
        Host.RunSeconds(0.3f);
        var d = Assert.Single(Host.Drawn);
        Assert.Same(tex, d.Value);
        Assert.InRange(d.Key.width, 32f, 256f);
        Assert.Equal(d.Key.width / 2, d.Key.height, 3);
        Assert.Contains(sound.GetComponents<AudioSource>(), s => s.clip == splat.effectClip && s.isPlaying);
        Go("Idle");
        Host.RunFrames(1);
        Assert.Empty(Host.Drawn);
    }
}
