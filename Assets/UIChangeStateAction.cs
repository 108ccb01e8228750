/*
 * Enters its game state from a button click in one of two modes. With ListenerOnlyEnter false, the
 * button listens from Awake onward and entering the state also calls EnterGameState at once; with
 * it true, the click listener is added on enter and removed on leave.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIChangeStateAction : EnterGameStateAction {

	public Button TargetButton;
	public bool ListenerOnlyEnter;

	private void Awake () {
		if (TargetButton == null) {
			// Falls back to a Button on the same object.
			TargetButton = GetComponent<Button> ();
		}
		if (TargetButton != null && !ListenerOnlyEnter) {
			TargetButton.onClick.AddListener (OnClick);
		}
	}

	void OnClick () {
		Debug.Log (string.Format ("UIChangeStateAction OnClick: {0}", name));
		EnterGameState ();
	}

	protected override void OnEnter () {

		if (TargetButton != null && ListenerOnlyEnter) {
			TargetButton.onClick.AddListener (OnClick);
		}

		if (!ListenerOnlyEnter) {
			EnterGameState ();
		}
	}

	protected override void OnLeave () {
		if (TargetButton != null && ListenerOnlyEnter) {
			TargetButton.onClick.RemoveListener (OnClick);
		}
	}
}
