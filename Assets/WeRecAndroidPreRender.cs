using System.Collections;
using UnityEngine;

/// <summary>
/// WeRec Android camera attachment pre render.
/// </summary>
	public class WeRecAndroidPreRender : MonoBehaviour {
		public WeRecAndroidPreRender () {
		}

    /// <summary>
    /// Callback from Unity
    /// </summary>
    void OnPreRender() {
        // Fires only while this component is on a camera. It pairs with the EndDraw below, one
        // call each per frame.
        WeRec_Android.BeginDraw();
    }

    /// <summary>
    /// Call from Unity after camera has rendered.
    /// Because of the order of execution, Unity will first call
    /// OnPostRender(), followed by executing the enumerator.
    /// </summary>
    /// <returns>The post render.</returns>
    IEnumerator OnPostRender() {
        // The end-of-frame wait keeps the frame open until every camera and the GUI have rendered.
        yield return new WaitForEndOfFrame();
        WeRec_Android.EndDraw ();
    }
}
