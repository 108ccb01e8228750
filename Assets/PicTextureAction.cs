/*
 * On entering its state, a coroutine screenshots the screen, crops the image target's area into a
 * new texture and sets it as the renderer's main texture, then calls EnterGameState. Textures from
 * the previous run are destroyed first, and leaving stops the coroutine by name.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

public class PicTextureAction : EnterGameStateAction
{
    public ImageTargetBehaviour imageTargetBehaviour;
    public GameObject targetContent;
    public Renderer targetMaterial;

    Texture2D cameraTexture;
    Texture2D targetTexture;  

    protected override void OnEnter()
    {
        StartCoroutine("PicTexture");
    }

    protected override void OnLeave()
    {
        StopCoroutine("PicTexture");
    }

    IEnumerator PicTexture()
    {
        if (cameraTexture != null)
        {
            DestroyImmediate(cameraTexture, true);
        }

        // ReadPixels inside GetCameraImage needs the frame fully rendered, which end of frame
        // guarantees.
        yield return new WaitForEndOfFrame();

        cameraTexture = UnitySingleton<PicTextureHelper>.Instance.GetCameraImage();

        if (targetTexture != null)
        {
            DestroyImmediate(targetTexture, true);
        }

        targetTexture = UnitySingleton<PicTextureHelper>.Instance.GetTargetImage(cameraTexture, imageTargetBehaviour.GetSize());

        targetMaterial.renderer.material.mainTexture = targetTexture;

        yield return new WaitForEndOfFrame();

        EnterGameState();
    }

}
