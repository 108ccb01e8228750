/*
 * Singleton that reads a key but ignores repeat queries of the same key within a short interval.
 */
using UnityEngine;

public class InputHelper : UnitySingleton<InputHelper> {

	private KeyCode lastKey;
	private float lastTime;
	public float SameKeyIntervalTime = 0.15f;

	public bool GetKey(KeyCode key) {
		// Example: with 0.15, asking for the same key 0.1 s later returns false without reading
		// input; a different key resets the timer.
		if (lastKey == key && Time.time - lastTime < SameKeyIntervalTime) {
			return false;
		}

		lastKey = key;
		lastTime = Time.time;

		return Input.GetKey(key);
	}

}
