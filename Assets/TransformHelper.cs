/*
 * Searches only the direct children of a transform by exact name; grandchildren are not checked.
 */
using UnityEngine;

public static class TransformHelper {

	public static bool IsExistGameObjectInChild (Transform parent, string name) {
		foreach (Transform trans in parent) {
			if (trans.name == name) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first matching child, or null when none match.
	/// </summary>
	public static GameObject FindGameObjectInChild (Transform parent, string name) {
		foreach (Transform trans in parent) {
			if (trans.name == name) {
				return trans.gameObject;
			}
		}
		return null; 
	}
}
