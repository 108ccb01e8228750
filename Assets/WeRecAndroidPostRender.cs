using System.Collections;
using UnityEngine;

/// <summary>
/// WeRec Android camera attachment post render.
/// </summary>
	public class WeRecAndroidPostRender : MonoBehaviour {
		public WeRecAndroidPostRender () {
    }

    /// <summary>
    /// Call from Unity after camera has rendered.
    /// Because of the order of execution, Unity will first call
    /// OnPostRender(), followed by executing the enumerator.
    /// </summary>
    /// <returns>The post render.</returns>
    IEnumerator OnPostRender() {
        // EndDraw is deferred to the end of the frame so that everything rendered after this
        // camera is still inside the frame.
        yield return new WaitForEndOfFrame();
        WeRec_Android.EndDraw ();
    }

    void OnRenderImage(RenderTexture src,RenderTexture dest){
    }
}
