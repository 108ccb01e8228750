using System.Collections;
using UnityEngine;
using Vuforia;

/// <summary>
/// Captures the image target's texture from the camera image at the end of the frame and hands
/// it to PicTextureObjectManager.
/// </summary>
public class TargetTexture : UnitySingleton<TargetTexture>
{
    private ImageTargetBehaviour imageTargetBehaviour;
    private Texture2D cameraTexture;

    public void InitTargetTexture(ImageTargetBehaviour targetBehaviour, GameObject imageTarget)
    {
        Debug.Log("InitTargetTexture:" + imageTarget.name);
        imageTargetBehaviour = targetBehaviour;
        StartCoroutine("CaptureTexture");
    }

    IEnumerator CaptureTexture()
    {
        // ReadPixels needs the frame to have finished rendering.
        yield return new WaitForEndOfFrame();

        if (cameraTexture != null)
        {
            DestroyImmediate(cameraTexture);
        }
        cameraTexture = UnitySingleton<PicTextureHelper>.Instance.GetCameraImage();

        Texture2D texture = UnitySingleton<PicTextureHelper>.Instance.GetTargetImage(cameraTexture, imageTargetBehaviour.GetSize());
        UnitySingleton<PicTextureObjectManager>.Instance.ChangeTexture(texture);
    }
}
