/*
 * Swaps an Image's sprite to a new one while the state is active, optionally restoring the sprite
 * captured at Start when the state is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImageChangeSpriteAction : GameStateAction  {


	public Image targetImage;
	public Sprite newSprite;
	public bool restoreWhenLeave;
	private Sprite restoreSprite;

	
	void Start () {
		if (targetImage != null && restoreWhenLeave) {
			// The sprite seen at Start is the one restored, even if it changes later.
			restoreSprite = targetImage.sprite;
		}
	}
	
	protected override void OnEnter () {
		if (targetImage != null) {
			targetImage.sprite = newSprite;
		}
	}
	
	protected override void OnLeave () {
		if (targetImage != null && restoreWhenLeave) {
			targetImage.sprite = restoreSprite;
		}
	}
}
