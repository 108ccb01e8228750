/*
 * Starts the plugin both when its state is entered and when this element is clicked, through one
 * shared method.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeRecStartWeRecPluginAction : GameStateAction, IPointerClickHandler {

	public void OnPointerClick (PointerEventData eventData) {
		StartWeRecPlugin ();
	}
	
	protected override void OnEnter () {
		StartWeRecPlugin ();
	}
	
	public void StartWeRecPlugin () {
		WeRecHelper.startWeRecPlugin ();
	}

}
