// Stand-in for the Vuforia AR camera SDK (not available here): data sets read from a data-set XML, trackers, trackables whose status the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
	public class DataSet
	{
		public enum StorageType { STORAGE_APP, STORAGE_APPRESOURCE, STORAGE_ABSOLUTE }

		// The path as given if it exists, else relative to Application.streamingAssetsPath; null if neither.
		static string Resolve (string path)
		{
			if (File.Exists (path)) return path;
			string p = Path.Combine (Application.streamingAssetsPath, path);
			return File.Exists (p) ? p : null;
		}

		public static bool Exists (string path, StorageType storageType)
		{
			return Resolve (path) != null;
		}

		// Makes a GameObject with an ImageTargetBehaviour for each <ImageTarget name="X" size="w h"/>.
		public bool Load (string path, StorageType storageType)
		{
			string file = Resolve (path);
			if (file == null) return false;
			XDocument doc;
			try { doc = XDocument.Load (file); } catch (XmlException) { return false; }
			foreach (XElement e in doc.Descendants ("ImageTarget")) {
				string name = (string)e.Attribute ("name");
				string[] s = ((string)e.Attribute ("size")).Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
				var b = new GameObject (name).AddComponent<ImageTargetBehaviour> ();
				b.TrackableName = name;
				b.Trackable = new ImageTarget { Name = name, Size = new Vector2 (float.Parse (s [0], CultureInfo.InvariantCulture), float.Parse (s [1], CultureInfo.InvariantCulture)) };
			}
			return true;
		}
	}

	public abstract class Tracker { }

	public class ObjectTracker : Tracker
	{
		public List<DataSet> ActiveDataSets = new List<DataSet> ();
		public List<DataSet> DataSets = new List<DataSet> ();
		public DataSet CreateDataSet () { var dataSet = new DataSet (); DataSets.Add (dataSet); return dataSet; }
		// An active data set is not destroyed.
		public bool DestroyDataSet (DataSet dataSet, bool destroyTrackables) { return !ActiveDataSets.Contains (dataSet) && DataSets.Remove (dataSet); }
		public bool ActivateDataSet (DataSet dataSet) { ActiveDataSets.Add (dataSet); return true; }
	}

	public class TrackerManager
	{
		public static TrackerManager Instance { get { return VuforiaSingletons.Get<TrackerManager> (); } }
		Dictionary<Type, Tracker> trackers = new Dictionary<Type, Tracker> ();
		StateManager stateManager = new StateManager ();

		public T GetTracker<T> () where T : Tracker, new()
		{
			Tracker t;
			if (!trackers.TryGetValue (typeof(T), out t)) trackers [typeof(T)] = t = new T ();
			return (T)t;
		}

		public StateManager GetStateManager () { return stateManager; }
	}

	public class StateManager
	{
		// Every TrackableBehaviour that woke since the last Host.Reset (data-set ones and scene-built ones).
		public List<TrackableBehaviour> Behaviours = new List<TrackableBehaviour> ();
		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours () { return Behaviours.FindAll (b => b != null); }
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class Trackable
	{
		public string Name;
	}

	public class ImageTarget : Trackable
	{
		public Vector2 Size;
		public bool ExtendedTracking;
		public bool StartExtendedTracking () { ExtendedTracking = true; return true; }
		public bool StopExtendedTracking () { ExtendedTracking = false; return true; }
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		public string TrackableName;
		public Trackable Trackable;
		public Status CurrentStatus { get; private set; }
		public List<ITrackableEventHandler> Handlers = new List<ITrackableEventHandler> ();

		void Awake () { TrackerManager.Instance.GetStateManager ().Behaviours.Add (this); }

		public void RegisterTrackableEventHandler (ITrackableEventHandler handler) { Handlers.Add (handler); }

		// Host call (the camera seeing or losing the target): sets CurrentStatus and tells every registered handler.
		public void SetStatus (Status newStatus)
		{
			Status previous = CurrentStatus;
			CurrentStatus = newStatus;
			foreach (var h in Handlers.ToArray ()) h.OnTrackableStateChanged (previous, newStatus);
		}
	}

	public class ImageTargetBehaviour : TrackableBehaviour
	{
		public ImageTarget ImageTarget { get { return (ImageTarget)Trackable; } }
		public Vector2 GetSize () { return ImageTarget.Size; }
	}

	public class TurnOffBehaviour : MonoBehaviour { }
}
