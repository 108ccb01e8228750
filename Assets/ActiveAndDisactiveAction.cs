/*
 * Repeatedly shows and hides the target objects while the state is active. After DelayShow the
 * objects take Enable for DelayHide seconds, then the opposite value for DelayShow seconds, and so
 * on. Active and Disactive start each other by name, so OnLeave's StopAllCoroutines ends the
 * cycle.
 */
using System.Collections;
using UnityEngine;

public class ActiveAndDisactiveAction : ActiveGameObjectAction
{
    /// <summary>
    /// 隐藏的时间
    /// </summary>
    public float DelayHide;

    /// <summary>
    /// Zero or less repeats without end. With 2, two show phases run; the third call to Active
    /// stops and leaves the objects at the opposite of Enable.
    /// </summary>
    public int LoopCount = 1;

    private int currentLoopIndex;

    #region GameStateAction
    protected override IEnumerator Set()
    {
        if (DelayShow > 0)
        {
            yield return new WaitForSeconds(DelayShow);
        }

        currentLoopIndex = 0;
        StartCoroutine("Active");
    }
    #endregion


    protected virtual IEnumerator Active()
    {
        currentLoopIndex++;

        //需要永久播放
        if (LoopCount>0 && currentLoopIndex > LoopCount)
        {
            yield break;
        }


        //激活
        ActivateGameObject(Enable);

        //等待激活时间
        yield return new WaitForSeconds(DelayHide);

        //等待隐藏
        StartCoroutine("Disactive");
    }

    /// <summary>
    /// 等待隐藏
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator Disactive()
    {
        //隐藏
        ActivateGameObject(!Enable);
        //等待隐藏的时间
        yield return new WaitForSeconds(DelayShow);
        //激活
        StartCoroutine("Active");
    }
}
