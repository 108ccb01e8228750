/*
 * Variant of the show/hide cycle whose hide phase is stretched so each cycle lasts exactly the
 * length of a named animation clip. If no clip is found, it falls back to the plain cycle.
 */
using System.Collections;
using UnityEngine;

public class ActiveAndDisactiveByAnimationAction : ActiveAndDisactiveAction
{
    /// <summary>
    /// 调用的动作
    /// </summary>
    public Animation TargetAnimation;
    public string AnimationName = "Take 001";

    /// <summary>
    /// 当前播放开始的时间，由于我们要使用动态时间差计算播放的时间，在这里加以应付一下
    /// </summary>
    private float beginTime;

    protected override void OnEnter()
    {
        beginTime = Time.time;
        base.OnEnter();
    }


    protected override IEnumerator Disactive()
    {
        //获取动画
        AnimationClip clip = TargetAnimation != null ? TargetAnimation.GetClip(AnimationName) : null;
        //如果没有动画，就不等待了
        if (clip == null)
        {
            StartCoroutine(base.Disactive());
            yield break;
        }

        //隐藏
        ActivateGameObject(!Enable);

        //计算还待需要多长时间才能达到预计动画片段的播放时间间隔
        //也，只动时间差
        float nextBeginTime = clip.length - (Time.time - beginTime);
        // beginTime moves to the computed clip boundary. Example: clip 4 s, DelayShow 0.5,
        // DelayHide 1, entered at 10: shown at 10.5, hidden at 11.5, then a wait of 2.5 + 0.5,
        // shown again at 14.5, so the period is 4 s.
        beginTime = Time.time + nextBeginTime;
        yield return new WaitForSeconds(nextBeginTime + DelayShow);

        //激活
        StartCoroutine("Active");
    }
}
