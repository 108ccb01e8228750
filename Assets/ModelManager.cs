/*
 * Shows the child model named after a game state when that state is entered below the tracking
 * parent state reported by MyTrackableEventManager, and hides it on leave. It also plays the
 * model's CN or EN sound on request. Children are indexed by name in Start, and the ActiveObject
 * setter hides whatever object it replaces, so switching states hides the previous model.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelManager : MonoBehaviour
{
    private GameObject activeObject;
    public GameObject ActiveObject
    {
        get
        {
            return activeObject;
        }
        // Deactivates the outgoing object before storing the new one. On leave the same object is
        // stored again, which hides it.
        private set
        {
            if (activeObject != null)
            {
                activeObject.SetActive(false);
            }
            activeObject = value;
        }
    }

    protected Dictionary<string, GameObject> modelObjects = new Dictionary<string, GameObject>();

	void Start()
    {
        GameStateHelper.OnEnterStateNotify += OnEnterStateNotify;
        GameStateHelper.OnLeaveStateNotify += OnLeaveStateNotify;

        if (UnitySingleton<FaYinManager>.Instance != null)
        {
            UnitySingleton<FaYinManager>.Instance.OnPlaySoundCN += OnPlaySoundCN;
            UnitySingleton<FaYinManager>.Instance.OnPlaySoundEN += OnPlaySoundEN;
        }

        foreach (Transform tf in transform)
        {
            // Child names become keys, so they must be unique: Dictionary.Add throws on a
            // duplicate name.
            modelObjects.Add(tf.name, tf.gameObject);
        }
    }

    void OnDestroy()
    {
        GameStateHelper.OnEnterStateNotify -= OnEnterStateNotify;
        GameStateHelper.OnLeaveStateNotify -= OnLeaveStateNotify;

        if (UnitySingleton<FaYinManager>.Instance != null)
        {
            UnitySingleton<FaYinManager>.Instance.OnPlaySoundCN -= OnPlaySoundCN;
            UnitySingleton<FaYinManager>.Instance.OnPlaySoundEN -= OnPlaySoundEN;
        }
    }

    void OnEnterStateNotify (GameState state)
    {
        if (IsTrackingState(state.GetFullStateName()) == false)
        {
            return;
        }

        ActiveModel(state.name, true);

        UnitySingleton<FaYinManager>.Instance.PlaySoundCN(state.name);
    }

    void OnLeaveStateNotify(GameState state)
    {
        if (IsTrackingState(state.GetFullStateName()) == false)
        {
            return;
        }

        ActiveModel(state.name, false);
    }

    bool IsTrackingState (string fullStateName)
    {
        // Matches the parent name followed by a slash anywhere in the full name. For example,
        // parent Track matches Root/Track/Cat but not Root/Tracker.
        int index = fullStateName.IndexOf(UnitySingleton<MyTrackableEventManager>.Instance.TrackingParentStateName + "/");
        if (index == -1)
        {
            return false;
        }
        return true;
    }

    void ActiveModel (string name, bool enable)
    {
        if (modelObjects.ContainsKey(name) == false)
        {
            // An unknown state name clears the active model, which also hides the previous one.
            ActiveObject = null;
            return;
        }

        ActiveObject = modelObjects[name];
        ActiveObject.SetActive(enable);
    }

    void OnPlaySoundCN()
    {
        if (ActiveObject == null)
        {
            return;
        }

        UnitySingleton<FaYinManager>.Instance.PlaySoundCN(ActiveObject.name);
    }

    void OnPlaySoundEN()
    {
        if (ActiveObject == null)
        {
            return;
        }

        UnitySingleton<FaYinManager>.Instance.PlaySoundEN(ActiveObject.name);
    }
}
