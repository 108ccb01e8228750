/*
 * Makes a UI Button, on each click, ask FaYinManager to switch to and announce the sound type
 * chosen in the inspector.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class FaYinOnClick : MonoBehaviour
{

	public FaYinManager.Type type;

	UnityEngine.UI.Button button;
	// Use this for initialization
	void Start () {
		button = GetComponent<UnityEngine.UI.Button> ();
		button.onClick.AddListener (OnClick);
	}

	void OnClick()
	{
		UnitySingleton<FaYinManager>.Instance.PlaySoundOnClick (type);
	}
}
