/*
 * On entering, plays TargetAnimation after DelayTime, and once the animation stops playing,
 * switches to the states in GameStateNames. Leaving cancels the wait and stops the animation.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationAction : EnterGameStateAction
{
    public Animation TargetAnimation;
    public float DelayTime;
    
    #region GameStateAction

    protected override void OnEnter()
    {
        StartCoroutine("Play");
    }

    protected override void OnLeave()
    {
        StopCoroutine("Play");
        //停止动画
        TargetAnimation.Stop();
    }
    #endregion




    private IEnumerator Play()
    {
        yield return new WaitForSeconds(DelayTime);

        //播放动画
        TargetAnimation.Play();

        while (true)
        {
            // Polls once per fixed update; the check follows the wait, so the first test comes
            // after Play has started.
            yield return new WaitForFixedUpdate();

            //如果播放完动画，就进入切换状态
            if (!TargetAnimation.isPlaying)
            {
                //这里可能会有多个匹配，所以这么处理
                EnterGameState();
                yield break;
            }
        }
    }
}
