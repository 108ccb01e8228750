/*
 * Opens the configured URL when the Button on the same object is clicked; Awake needs that Button
 * to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOpenUrl : MonoBehaviour {

	public string url;	
	private Button button;

	void Awake () {
		button = GetComponent<Button> ();
		button.onClick.AddListener (OnClick);
	}
	
	void OnClick () {
		Debug.Log (string.Format ("UIOpenUrl OnClick: {0}", name));
		Application.OpenURL (url);
	}
}
