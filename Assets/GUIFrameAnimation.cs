/*
 * Draws one frame of a looping image sequence on each call. While isPlay is true, it advances at
 * 12 frames per second using Time.deltaTime. It has to be called from OnGUI, where GUI.DrawTexture
 * works.
 */
using UnityEngine;

/// <summary>
/// GUI序列帧动画
/// </summary>
public class GUIFrameAnimation
{
    private float time;
    private int currentIndex;
    private float fps = 12f;
    
    public void DrawFrameAnimation(Texture[] images, Rect rect, bool isPlay)
    {
        //绘制GUI
        GUI.DrawTexture(rect, images[currentIndex]);

        //如果不需要播放，就返回
        if (!isPlay)
        {
            return;
        }


        time += Time.deltaTime;
        // Time past one frame is discarded rather than carried over: after 0.09 s the counter goes
        // back to 0, not to 0.007.
        if (time >= 1 / fps)
        {
            //重置时间
            time = 0;

            //播放下一帧
            currentIndex++;
            if (currentIndex >= images.Length)
            {
                currentIndex = 0;
            }
        }
    }
}
