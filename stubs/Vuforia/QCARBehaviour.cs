// Stand-in for Vuforia's QCARBehaviour (AR camera SDK not available here): runs the callbacks the project registers on start, pause and every update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public class QCARAbstractBehaviour : MonoBehaviour
	{
		public bool IsStarted;
		List<Action> onStarted = new List<Action> (), onUpdated = new List<Action> ();
		List<Action<bool>> onPaused = new List<Action<bool>> ();

		// A callback registered after Vuforia started runs at once.
		public void RegisterQCARStartedCallback (Action callback)
		{
			onStarted.Add (callback);
			if (IsStarted) callback ();
		}

		public void RegisterOnPauseCallback (Action<bool> callback) { onPaused.Add (callback); }
		public void RegisterTrackablesUpdatedCallback (Action callback) { onUpdated.Add (callback); }

		void Start ()
		{
			IsStarted = true;
			foreach (var c in onStarted.ToArray ()) c ();
		}

		void Update ()
		{
			foreach (var c in onUpdated.ToArray ()) c ();
		}

		void OnApplicationPause (bool pause)
		{
			foreach (var c in onPaused.ToArray ()) c (pause);
		}
	}

	public class QCARBehaviour : QCARAbstractBehaviour { }
}
