using System.Collections;
using UnityEngine;

/// <summary>
/// WeRec Android camera attachment.
/// </summary>
public class WeRecAndroidCameraAttachment : MonoBehaviour {
    void Awake() {
    }

    // Use this for initialization
    void Start () {
    }

    void OnDestroy () {
    }

    /// <summary>
    /// Callback from Unity
    /// </summary>
    void OnPreRender() {
        // Runs only because this component sits on a camera. That camera renders first, so this
        // marks the start of every frame for the native recorder.
        WeRec_Android.BeginDraw();
    }

    /// <summary>
    /// Call from Unity after camera has rendered.
    /// Because of the order of execution, Unity will first call
    /// OnPostRender(), followed by executing the enumerator.
    /// </summary>
    /// <returns>The post render.</returns>
    IEnumerator OnPostRender() {
        // Waits until all cameras and the GUI have drawn, so EndDraw closes the whole frame and
        // not just this camera's pass.
        yield return new WaitForEndOfFrame();
        WeRec_Android.EndDraw ();
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    /// <param name="flag">Flag.</param>
    public void SetWeRecRenderCameraEnabled(string flag)
    {
        Debug.Log ("werec: called Set WeRecCameraEnabled. " + flag);

        GameObject cameraObj = GameObject.Find ("WeRecCaptureCamera");
        if (cameraObj != null) {
            // Only the exact, case-sensitive string "True" enables the camera. Any other value,
            // including "true", disables it.
            if(flag.Equals("True"))
            {
                cameraObj.GetComponent<Camera>().enabled = true;
                Debug.Log ("werec: camera SetActive true. ");
            }else{
                Debug.Log ("werec: camera SetActive false. ");
                cameraObj.GetComponent<Camera>().enabled = false;
            }
        }
    }
}
