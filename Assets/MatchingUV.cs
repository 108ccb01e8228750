/*
 * While its game state action is active, checks on every fixed step whether the corners of the
 * target renderer's bounds line up with the corners of a UI frame, and calls EnterGameState when
 * they do. OnEnter starts this loop by name and OnLeave stops it.
 */
using System.Collections;
using UnityEngine;

public class MatchingUV : EnterGameStateAction
{
    public GameObject TargetRendererObject;
    public Canvas UICanvas;
    public RectTransform FrameRect;
    public float NearValue = 10;

    protected override void OnEnter()
    {
        // The coroutine is started by name so that StopCoroutine("Matching") in OnLeave can find
        // and stop it.
        StartCoroutine("Matching");
    }

    protected override void OnLeave()
    {
        StopCoroutine("Matching");
    }

    IEnumerator Matching ()
    {
        while (true)
        {
            if (IsMatch())
            {
                EnterGameState();
            }

            yield return new WaitForFixedUpdate();
        }
    }

    public bool IsMatch ()
    {
        Vector3[] targetBoundsPoints = new Vector3[4];
        Vector3[] frameRectPoints = new Vector3[4];

        RectHelper.GetSpaceCorners(TargetRendererObject.renderer.bounds, targetBoundsPoints, Camera.main);
        RectHelper.GetSpaceCorners(FrameRect, UICanvas, frameRectPoints);

        // Corners are compared index by index, so both RectHelper calls must return them in the
        // same order. For example, with NearValue 10, x values of 100 and 108 pass, but y values
        // of 50 and 62 fail.
        for (int i = 0; i < 4; i++)
        {
            float xOffset = Mathf.Abs(targetBoundsPoints[i].x - frameRectPoints[i].x);
            float yOffset = Mathf.Abs(targetBoundsPoints[i].y - frameRectPoints[i].y);

            if (xOffset > NearValue || yOffset > NearValue)
            {
                return false;
            }
        }
        return true;
    }
}
