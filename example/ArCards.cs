// The AR picture-card part of the example: builds in code what the AR scene would hold, then has the Vuforia
// stand-in find and lose the cards of the shipped data set (Assets/StreamingAssets/QCAR/Cards.xml).
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Vuforia;

static partial class Program
{
    static string Here([CallerFilePath] string file = "") { return file; }

    // Apple's state carries NoNeedActivate; MiDan's doesn't, and the licence server refuses, so MiDan ends in NoActivate.
    static void ArCards()
    {
        Application.streamingAssetsPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(Here()), "..", "Assets", "StreamingAssets"));
        foreach (string card in new[] { "Apple", "MiDan" })
        {
            Host.RegisterResource("Model/" + card, new GameObject(card));
            foreach (string kind in new[] { "CN", "EN", "FX", "JS" })
                Host.RegisterResource("Sound/" + card + kind, new AudioClip(card + kind, 5f));
        }

        // The state tree: Main enters Tracking on start and can re-enter it, so a reset leaves the card's state.
        var main = new GameObject("Main");
        main.SetActive(false);
        main.AddComponent<GameStateMediator>().isAutoEnter = true;
        main.AddComponent<GameStateUnique>().CanReEnter = true;
        main.AddComponent<EnterGameStateAction>().GameStateNames = new[] { "Tracking" };
        var tracking = Child("Tracking", main, typeof(GameStateUnique), typeof(MyTrackableEnableAction));
        Child("Apple", tracking, typeof(GameState), typeof(NoNeedActivate));
        foreach (string state in new[] { "MiDan", "NoActivate", "Other" }) Child(state, tracking, typeof(GameState));
        main.SetActive(true);

        var camParent = new GameObject("ARCameraParent");
        var arCamera = new GameObject("ARCamera", typeof(Camera), typeof(QCARBehaviour));
        arCamera.transform.parent = camParent.transform;
        var targets = new GameObject("ImageTargets").AddComponent<ImageTargetManager>();
        targets.dataSetPath = "QCAR/Cards.xml";
        var events = new GameObject("MyTrackableEventManager").AddComponent<MyTrackableEventManager>();
        events.TrackingParentStateName = "/Main/Tracking";
        events.ARCameraParent = camParent.transform;
        events.ARCameraChild = arCamera.transform;
        var models = new GameObject("MultiModelManager").AddComponent<MultiModelManager>();
        var managers = new GameObject("Managers", typeof(FaYinManager), typeof(SoundManager), typeof(InteractionManager));

        GameStateHelper.OnEnterStateNotify += s => Debug.Log("Entered state: " + s.GetFullStateName());
        managers.GetComponent<SoundManager>().OnBeginPlayAudio += s => Debug.Log("Sound playing: " + s.clip.name);
        Host.RunFrames(2);

        Card("Apple", TrackableBehaviour.Status.TRACKED, models);
        Gestures(models);
        Card("MiDan", TrackableBehaviour.Status.TRACKED, models);
        Card("Apple", TrackableBehaviour.Status.NOT_FOUND, models);
        Card("MiDan", TrackableBehaviour.Status.NOT_FOUND, models);
    }

    // Parented first, so the components wake (Awake) with the whole tree in place, as in a loaded scene.
    static GameObject Child(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    // The camera sees or loses a card; then a second of frames, and what is shown and heard.
    static void Card(string name, TrackableBehaviour.Status status, MultiModelManager models)
    {
        Debug.Log("Card " + name + ": " + status);
        UnitySingleton<MyTrackableEventManager>.Instance.GetTrackableHandler(name).GetComponent<TrackableBehaviour>().SetStatus(status);
        Host.RunSeconds(1f);
        var shown = models.allModelObjects.Values.Where(m => m.activeInHierarchy).Select(m => m.name + " on card " + m.transform.parent.name);
        AudioSource sound = UnitySingleton<SoundManager>.Instance.LastPlayMutex;
        Debug.Log("Models shown: " + (shown.Any() ? string.Join(", ", shown) : "none") + "; selected: " +
            (models.CurrentSelectTransform != null ? models.CurrentSelectTransform.name : "none") + "; sound playing: " +
            (sound != null && sound.isPlaying ? sound.clip.name : "none"));
    }
}
