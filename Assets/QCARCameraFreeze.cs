/*
 * Button that toggles a tracking freeze. A click either switches auto-lost off and shows
 * FreezeSprite, or switches it back on and shows UnFreezeSprite.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class QCARCameraFreeze : MonoBehaviour
{
	public Sprite FreezeSprite;
	public Sprite UnFreezeSprite;

	private Image image;
	private Button button;

	private bool isFreeze;

	void Start ()
	{
		image = GetComponent<Image> ();
		button = GetComponent<Button>();
		button.onClick.AddListener (OnClick);
	}

	void Update ()
	{
		// Auto-lost can be switched back on elsewhere, for instance when a target is found, so the
		// button returns to the unfrozen look to match.
		if (UnitySingleton<MyTrackableEventManager>.Instance.IsAutoLost && isFreeze) {
			SetUnFreeze();
		}
	}

	void OnClick ()
	{
		if (isFreeze) {
			SetUnFreeze ();
			UnitySingleton<MyTrackableEventManager>.Instance.SetAutoLost (true);
		}
		else {
			SetFreeze ();
			UnitySingleton<MyTrackableEventManager>.Instance.SetAutoLost (false);
		}
	}

	public void SetFreeze ()
	{
		isFreeze = true;
		image.sprite = FreezeSprite;
	}

	public void SetUnFreeze ()
	{
		isFreeze = false;
		image.sprite = UnFreezeSprite;
	}

}
