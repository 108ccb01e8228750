/*
 * Cycles the renderer through materials while enabled: it shows defaultMaterial, waits
 * startDelayTime, then switches material every turnTime seconds. With isLoop set, the cycle never
 * ends. Otherwise, after one pass it waits until targetAnimation's named clip would have played
 * through since the pass began, then restarts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 材质动画，主要时活动公告板使用
/// </summary>
public class MaterialAnimation : MonoBehaviour
{
    /// <summary>
    /// 默认材质,发光的公告板
    /// </summary>
    public Material defaultMaterial;
    /// <summary>
    /// 开始的延时
    /// </summary>
    public float startDelayTime;
    /// <summary>
    /// 目标动画
    /// </summary>
    public Animation targetAnimation;


    /// <summary>
    /// 换分材质时间
    /// </summary>
    public float turnTime=0.3f;
    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool isLoop = true;

    /// <summary>
    /// 材质
    /// </summary>
    public Material[] materials;

    /// <summary>
    /// 显示动画
    /// </summary>
    public string animationName = "Take 001";

    //当前播放开始的时间，由于我们要使用动态时间差计算播放的时间，在这里加以应付一下
    private float beginTime;

    void OnEnable()
    {
        //播放
        StartCoroutine("Playing");
    }

    void OnDisable()
    {
        //停止播放
        StopCoroutine("Playing");
    }

    private IEnumerator Playing()
    {

        beginTime = Time.time;

        //默认材质
        if (defaultMaterial != null)
        {
            renderer.material = defaultMaterial;
        }

        //等待开始时间
        if (startDelayTime > 0)
        {
            yield return new WaitForSeconds(startDelayTime);
        }

        //如果没有改变材质，就返回
        if (materials.Length == 0)
        {
            // With no materials, the default material stays and the clip-aligned restart never
            // happens.
            yield break;
        }

        //循环播放
        do
        {
            //轮询材质，换分播放材质
            int index = 0;
            do
            {
                renderer.material = materials[index];
                yield return new WaitForSeconds(turnTime);
                index++;
            } while (index < materials.Length);
        } while (isLoop);

        //获取动画
        AnimationClip clip = targetAnimation != null ? targetAnimation.GetClip(animationName) : null;
        //当前动画播放完毕
        if (clip != null)
        {
            //计算还待需要多长时间才能达到预计动画片段的播放时间间隔
            //也，只动时间差
            float nextBeginTime = clip.length - (Time.time - beginTime);
            // Example: clip 5 s, delay 1 s, three materials at 0.3 s each. Then 1.9 s have passed,
            // so it waits 3.1 s and restarts 5 s after the last start.
            yield return new WaitForSeconds(nextBeginTime);

            // Restarted by name so that StopCoroutine("Playing") in OnDisable can still stop it.
            StartCoroutine("Playing");
        }
    }
}
