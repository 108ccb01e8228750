/*
 * Applies the inspector speed and wrap mode to one named clip of the required Animation component,
 * once at Start, so later changes to these fields are not picked up.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
public class AnimationSpeedController : MonoBehaviour {
    Animation _CurrentAnimation;
    public string AnimationName ="Take 001";
    public float AnimationSpeed =1;
    public WrapMode AnimationWrapMode = WrapMode.Loop;
	// Use this for initialization
	void Start () {
        _CurrentAnimation = GetComponent<Animation>();
        if (_CurrentAnimation != null)
        {
            _CurrentAnimation[AnimationName].speed = AnimationSpeed;
            _CurrentAnimation[AnimationName].wrapMode = AnimationWrapMode;
        }
	}
}
