/*
 * Walks the hierarchy under this object when the scene starts. For every transform whose name
 * contains MacthObjectSubstring, including this object's own, it loads the prefab at PrefabPath
 * from Resources and parents an instance under that transform at a set local pose. It can also
 * hide that transform's own mesh. Each level of the walk runs as its own coroutine.
 */
using UnityEngine;
using System.Collections;

public class BatCreateToMacthObject : MonoBehaviour
{
	public string PrefabPath;
	public string MacthObjectSubstring = "XXXXXX";
	public bool HideCurrentMeshRenderer = true;
	public Vector3 CreateLocalPosition = Vector3.zero;
	public Vector3 CreateLocalRotation = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (BatCreate (transform));
	}

	IEnumerator BatCreate (Transform currentTransform)
	{
		Debug.Log ("BatCreate:" + currentTransform.name);

		if (currentTransform.name.IndexOf (MacthObjectSubstring) != -1) {
			StartCoroutine (Create (currentTransform));
		}

		foreach (Transform item in currentTransform) {
			StartCoroutine (BatCreate (item));
		}

		yield return null;
	}

	IEnumerator Create (Transform currentTransform)
	{
		Object prefab = Resources.Load (PrefabPath);
		// A missing resource, or an asset that isn't a GameObject, leaves go null, and Create then
		// stops without touching the mesh.
		GameObject go = prefab == null ? null : Instantiate (prefab) as GameObject;

		if (go == null) {
			yield break;
		}

		go.transform.parent = currentTransform;
		go.transform.localPosition = CreateLocalPosition;
		go.transform.localRotation = Quaternion.Euler (CreateLocalRotation);

		if (HideCurrentMeshRenderer) {
			MeshRenderer mr = currentTransform.GetComponent<MeshRenderer> ();
			if (mr != null) { 
				mr.enabled = false;
			}
		}

		yield return null;
	}
}
