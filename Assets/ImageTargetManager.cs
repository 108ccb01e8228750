/*
 * Loads and activates a Vuforia data set at startup, then at the end of the frame walks every
 * trackable behaviour the state manager knows. Each one is renamed after its target and reparented
 * under this object, and it gets the components that turn off its rendering and route its tracking
 * events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vuforia;
using System;

public class ImageTargetManager : MonoBehaviour {
	
	public string dataSetPath;
	public bool startExtendedTracking;
	
	protected DataSet dataSet;
	
	void Start () {
		LoadDataSet (dataSetPath, DataSet.StorageType.STORAGE_APPRESOURCE);
		StartCoroutine("Loading");
	}
	
	public bool LoadDataSet(string dataSetPath, DataSet.StorageType storageType)
	{
		// Returns false without creating anything when the data set is missing, and destroys the
		// newly created data set again if loading fails.
		if (!DataSet.Exists(dataSetPath, storageType))
		{
			Debug.LogWarning(String.Format("Data set {0} does not exist.", dataSetPath));
			return false;
		}

        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		dataSet = tracker.CreateDataSet();
		
		//Load
		if (!dataSet.Load(dataSetPath, storageType))
		{
			Debug.LogWarning(String.Format("Failed to load data set {0}.", dataSetPath));
			tracker.DestroyDataSet(dataSet, false);
			return false;
		}
		
		//Activate DataSet
		tracker.ActivateDataSet(dataSet);
		return true;
	}

	public void AttachContentToTrackables(DataSet dataSet)
	{
		IEnumerable<TrackableBehaviour> trackableBehaviours = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
		foreach (TrackableBehaviour trackable in trackableBehaviours) {
			// The cast requires every trackable to be an image target while extended tracking is
			// switched on.
			if (startExtendedTracking) {
				//添加扩展追踪
				((ImageTarget)trackable.Trackable).StartExtendedTracking();
			}

			GameObject go = trackable.gameObject;
			//改名
			go.name = trackable.TrackableName;
			//设父节点
			go.transform.parent = transform;

			go.AddComponent<TurnOffBehaviour> ();
			go.AddComponent<MyTrackableEventHandler> ();
		}
	}

	IEnumerator Loading () {
		// Waits until the end of the frame before attaching content, so the data set activated in
		// Start has had a frame to take effect.
		yield return new WaitForEndOfFrame ();
		AttachContentToTrackables (dataSet);
	}
}
