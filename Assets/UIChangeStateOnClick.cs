/*
 * Enters the configured game state when this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIChangeStateOnClick : EnterGameStateAction, IPointerClickHandler {

	public void OnPointerClick (PointerEventData eventData) {
		EnterGameState ();
	}
}
