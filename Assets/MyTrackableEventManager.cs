/*
 * Turns image-target events into game state changes. A found target moves the game to
 * "Parent/TargetName", or to NoActivate when activation is needed but missing, or to Other when no
 * such state exists. A loss while auto-lost is on returns to the parent state. It also keeps
 * handlers by name, moves the AR camera child on and off its parent, and sets camera focus when
 * Vuforia starts or resumes.
 */
using UnityEngine;
using Vuforia;
using System;
using System.Collections.Generic;

public class MyTrackableEventManager : UnitySingleton<MyTrackableEventManager>
{
	/// <summary>
	/// ImageTarget识别事件
	/// </summary>
	public Action<TrackableBehaviour> OnTrackingFoundAction;
    /// <summary>
    /// ImageTarget丢失事件
    /// </summary>
	public Action<TrackableBehaviour> OnTrackingLostAction;

	public Action OnResetTracking;

	public bool IsAutoLost;
	public Transform ARCameraParent;
	public Transform ARCameraChild;

	private bool isLost;
	private float lostTime;

	public string TrackingParentStateName = "Tracking";
	/// <summary>
	/// ImageTarget丢失，自动重置延迟重测
	/// </summary>
	public float ResetDelayTime = 0.1f;

	private Dictionary<string, MyTrackableEventHandler> trackableHandlers = new Dictionary<string, MyTrackableEventHandler>();

	public bool IsTracking {
		get;
		set;
	}

	void Start ()
	{
		QCARAbstractBehaviour qcarBehaviour = (QCARAbstractBehaviour)FindObjectOfType(typeof(QCARAbstractBehaviour));
		
		if (qcarBehaviour)
		{
			qcarBehaviour.RegisterQCARStartedCallback (EnableContinuousAutoFocus);
			qcarBehaviour.RegisterOnPauseCallback (OnPause);
		}
	}

	void Update ()
	{
		// A loss recorded while auto-lost was off stays pending; once auto-lost is switched on,
		// the reset fires after the delay, and a negative delay disables this path.
		if (!IsAutoLost || !isLost || ResetDelayTime < 0) {
			return;
		}

		//丢失时，延迟重置
		if (Time.time - lostTime > ResetDelayTime) {
			ResetTracking ();
		}
	}

	//识别到，动态激活
	public void OnTrackingFound (TrackableBehaviour trackableBehaviour)
	{
		if (!IsTracking) {
			return;
		}

		Debug.Log ("OnTrackingFound Name:" + trackableBehaviour.TrackableName);

		isLost = false;

		//根据需求，决定是否自动丢失重测。一般首次进来为true
		SetAutoLost (true);

		// Example: parent "Tracking" and target "Cup" look up the state "Tracking/Cup".
		string stateName = string.Format ("{0}/{1}", TrackingParentStateName, trackableBehaviour.TrackableName);
		GameState toBeGameState = GameStateHelper.GetGameState (stateName);
		bool hasState = toBeGameState != null;
		if (hasState) {
			bool needActivate = toBeGameState.GetComponent<NoNeedActivate> () == null;

			if (needActivate && !FirstActivateAction.IsActivate ())
			{
				Debug.LogWarning ("Please activate this app.");
				GameStateHelper.ChangeGameState (string.Format ("{0}/NoActivate", TrackingParentStateName));
				// Returns before OnTrackingFoundAction, so listeners hear nothing about a target
				// blocked by activation.
				return;
			}
			else {
				GameStateHelper.ChangeGameState (stateName);
			}
		}
		else {
			GameStateHelper.ChangeGameState (string.Format ("{0}/Other", TrackingParentStateName));
		}

		if (OnTrackingFoundAction != null) {
			OnTrackingFoundAction(trackableBehaviour);
		}
	}

	public void OnTrackingLost (TrackableBehaviour trackableBehaviour)
	{
		Debug.Log ("OnTrackingLost Name:" + trackableBehaviour.TrackableName);

		//标记丢失
		isLost = true;
		// Time.time is scaled, so while timeScale is 0 the delayed reset in Update cannot fire.
		lostTime = Time.time;

		//如要要自动丢失重测
		if (IsAutoLost) {
			if (OnTrackingLostAction != null) {
				OnTrackingLostAction (trackableBehaviour);
			}

			ResetTracking ();
		}
	}


	/// <summary>
	/// 重置跟踪状态，回归游戏主体流程TrackingParentStateName
	/// </summary>
	public void ResetTracking ()
	{
		isLost = false;
		GameStateHelper.ChangeGameState (TrackingParentStateName);

		if (OnResetTracking != null) {
			OnResetTracking ();
		}
	}

	public void RegisterTrackableHandler (MyTrackableEventHandler handler)
	{
		trackableHandlers.Add (handler.name, handler);
	}

	// 获取ImageTarget节点
	public MyTrackableEventHandler GetTrackableHandler (string name)
	{
		if (!trackableHandlers.ContainsKey (name)) {
			return null;
		}

		return trackableHandlers [name];
	}
	
	/// <summary>
	/// 清除ImageTarget下的节点
	/// </summary>
	public void CleanImageTrackable ()
	{
		foreach (MyTrackableEventHandler mteh in trackableHandlers.Values) {
			mteh.Clean ();
		}
	}
	
	/// <summary>
	///  设置自动丢失，无需重新定位（默认自动）
	/// </summary>
	public void SetAutoLost (bool enable)
	{
		if (IsAutoLost == enable) {

			return;
		}

		IsAutoLost = enable;
		if (enable) {
			ARCameraChild.parent = ARCameraParent;
			ARCameraChild.localPosition = Vector3.zero;
			ARCameraChild.localRotation = Quaternion.Euler (Vector3.zero);
			ARCameraChild.localScale = new Vector3 (1, 1, 1);
		} else {
			// Detaching keeps the camera's world pose, so the view stays where it was while the
			// child is off its parent.
			ARCameraChild.parent = null;
		}
	}
	
	private void EnableContinuousAutoFocus ()
	{
		// Continuous autofocus is tried first; if the device refuses it, trigger autofocus is set
		// instead, and OnPause repeats this on resume.
		if (!CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO)) {
			CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
		}
	}

	private void OnPause (bool pause)
	{
		if (!pause) {
			if (!CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO)) {
				CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
			}
		}
	}
}
