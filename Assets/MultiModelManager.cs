/*
 * Shows one model per found image target and tracks which model is selected for sound, scale and
 * rotate input. Models come from a name-keyed table that Start fills with this object's direct
 * children, and prefabs under RootPath in Resources are loaded into it on demand. A found event
 * records the trackable and sweeps out models whose trackables are no longer tracked. It then
 * parents the matching model under the trackable and asks FaYinManager to play its sound; a lost
 * event stops the sound and hides it. CurrentSelectTransform is shared state: the pinch and swipe
 * classes act on it and the three sound events play for its name.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class MultiModelManager : UnitySingleton<MultiModelManager>
{
    public string RootPath = "Model";

    /// <summary>
    /// Keyed by GameObject name; duplicate child names make Dictionary.Add throw in Start.
    /// </summary>
    public Dictionary<string, GameObject> allModelObjects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keyed by TrackableName, and the same key looks up the model, so a trackable is shown only
    /// when a model or prefab carries its exact name.
    /// </summary>
    public Dictionary<string, TrackableBehaviour> activeTrackableBehaviours = new Dictionary<string, TrackableBehaviour>();

    public const string MiDan = "MiDan";
    public Transform CurrentSelectTransform { get; set; }

    void Start()
    {
        UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingFoundAction += OnTrackingFoundAction;
        UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingLostAction += OnTrackingLostAction;

        UnitySingleton<MyTrackableEventManager>.Instance.OnResetTracking += OnResetTracking;

        UnitySingleton<FaYinManager>.Instance.OnPlaySoundCN += OnPlaySoundCN;
        UnitySingleton<FaYinManager>.Instance.OnPlaySoundEN += OnPlaySoundEN;
        UnitySingleton<FaYinManager>.Instance.OnPlaySoundJS += OnPlaySoundJS;

        foreach (Transform item in transform)
        {
            allModelObjects.Add(item.name, item.gameObject);
        }
    }

    void OnTrackingFoundAction(TrackableBehaviour trackableBehaviour)
    {
        // A repeated found event keeps the first behaviour stored for that name.
        if (!activeTrackableBehaviours.ContainsKey(trackableBehaviour.TrackableName))
        {
            activeTrackableBehaviours.Add(trackableBehaviour.TrackableName, trackableBehaviour);
        }

        ActiveModel(trackableBehaviour.TrackableName);
    }

    void ActiveModel(string modelName)
    {
        // The sweep runs first, so models of targets that are no longer tracked are hidden before
        // this one is shown.
        OnResetTracking();

        // An existing object is reused; otherwise the prefab is loaded, and when neither exists
        // nothing is shown or played.
        var modelObject = GetModelObject(modelName) ?? CreateModelObject(modelName);
        if (modelObject == null) return;

        // Zero local position and rotation under the trackable make the model sit on and follow
        // the image target.
        modelObject.transform.parent = activeTrackableBehaviours[modelName].transform;
        modelObject.transform.localPosition = Vector3.zero;
        modelObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        modelObject.SetActive(true);

        // A found MiDan target keeps an existing selection and replays that model's sound; any
        // other model, or MiDan with nothing selected, becomes the selection.
        if (IsMiDanName(modelName) && CurrentSelectTransform != null)
        {
            UnitySingleton<FaYinManager>.Instance.PlaySoundOnActive(CurrentSelectTransform.name);
        }
        else
        {
            CurrentSelectTransform = modelObject.transform;
            UnitySingleton<FaYinManager>.Instance.PlaySoundOnActive(modelName);
        }
    }

    void OnTrackingLostAction(TrackableBehaviour trackableBehaviour)
    {
        DisactiveModel(trackableBehaviour.TrackableName);
    }

    void DisactiveModel(string modelName)
    {
        // The sound stop comes before every guard, so it runs even for names with no model or an
        // already hidden one.
        UnitySingleton<FaYinManager>.Instance.StopSoundOnDisactive(modelName);

        if (!allModelObjects.ContainsKey(modelName)) return;

        var modelObject = allModelObjects[modelName];
        if (modelObject == null) return;

        if (modelObject.transform == null) return;

        // An already inactive model returns here, leaving its trackable entry in
        // activeTrackableBehaviours.
        if (!modelObject.activeSelf) return;

        modelObject.SetActive(false);

        activeTrackableBehaviours.Remove(modelName);

        // When the hidden model was selected, selection falls back to the model of the first
        // remaining trackable that has one, or null if none remain.
        if (CurrentSelectTransform.name == modelObject.name)
        {
            if (activeTrackableBehaviours.Count == 0)
            {
                CurrentSelectTransform = null;
            }
            else
            {
                var nextModel = activeTrackableBehaviours.Keys.Select(key => GetModelObject(key)).FirstOrDefault(m => m != null);
                CurrentSelectTransform = nextModel != null ? nextModel.transform : null;
            }
        }
    }

    void OnResetTracking()
    {
        // Changing the dictionary inside the loop below would make its enumerator throw
        // InvalidOperationException.
        var removeKeys = new List<string>();
        //1.remove all missing,因为丢失刻一并移除了，所以先保存在集合中
        foreach (var trackable in activeTrackableBehaviours.Values)
        {
            // Any status other than these three counts as lost.
            if (trackable.CurrentStatus != TrackableBehaviour.Status.TRACKED
                && trackable.CurrentStatus != TrackableBehaviour.Status.DETECTED
                && trackable.CurrentStatus != TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                removeKeys.Add(trackable.TrackableName);
            }
        }

        //2.删除丢失的物体
        foreach (var item in removeKeys)
        {
            DisactiveModel(item);
        }
    }

    GameObject GetModelObject(string name)
    {
        if (allModelObjects.ContainsKey(name))
        {
            return allModelObjects[name];
        }
        return null;
    }

    GameObject CreateModelObject(string name)
    {
        // With RootPath "Model" and name "Cube" the path is "Model/Cube"; an asset that is not a
        // GameObject gives null.
        GameObject prefab = Resources.Load(string.Format("{0}/{1}", RootPath, name)) as GameObject;
        if (prefab == null) return null;

        var modelObject = Instantiate(prefab) as GameObject;
        // Without this the instance would be named with Unity's "(Clone)" suffix, and lookups and
        // CurrentSelectTransform.name would no longer match the key.
        modelObject.name = name;
        allModelObjects.Add(name, modelObject);

        return modelObject;
    }

    void OnPlaySoundCN()
    {
        // Each sound request does nothing while no model is selected.
        if (CurrentSelectTransform != null)
        {
            UnitySingleton<FaYinManager>.Instance.PlaySoundCN(CurrentSelectTransform.name);
        }
    }

    void OnPlaySoundEN()
    {
        if (CurrentSelectTransform != null)
        {
           UnitySingleton<FaYinManager>.Instance.PlaySoundEN(CurrentSelectTransform.name);
        }
    }

    void OnPlaySoundJS()
    {
        if (CurrentSelectTransform != null)
        {
           UnitySingleton<FaYinManager>.Instance.PlaySoundJS(CurrentSelectTransform.name);
        }
    }

    /// <summary>
    /// True while the MiDan trackable has an entry, which only DisactiveModel removes.
    /// </summary>
    public bool IsExistMiDan()
    {
        return activeTrackableBehaviours.ContainsKey(MiDan);
    }

    public bool IsMiDanName(string name)
    {
        return name == MiDan;
    }
}
