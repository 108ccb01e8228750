/*
 * Base action that sets every target object to Enable, after an optional DelayShow, when its state
 * is entered. On leaving it stops its coroutines and, if ResetWhenLeave is set, sets the targets
 * to the opposite value.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 激活游戏物体动作
/// 看 起来像是一个过度的基础类
/// 进入游戏一开始没有太明确的设计是什么类
/// 只能现有需求之后，敷衍一下，设计基础类
/// 如果进入项目真正开发，一定需要重构的类之一
/// </summary>
public class ActiveGameObjectAction : GameStateAction
{
    public GameObject[] TargetObjects;
    public float DelayShow;
    /// <summary>
    /// With Enable false, entering hides the targets and leaving shows them again.
    /// </summary>
    public bool Enable = true;
    public bool ResetWhenLeave=true;

    #region GameStateAction
    protected override void OnEnter()
    {
        // Set is virtual, so a subclass's version runs here; OnLeave cancels it if the delay has
        // not yet ended.
        StartCoroutine("Set");
    }

    protected override void OnLeave()
    {
        StopAllCoroutines();
        if (ResetWhenLeave)
        {
            ActivateGameObject(!Enable);
        }
    }

    /// <summary>
    /// 设置激活对象的状态
    /// 很无奈的地方，Leave事件命名为激活
    /// 就为了Enter的时候可以设置
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator Set()
    {
        //如果有延迟显示
        if (DelayShow > 0)
        {
            yield return new WaitForSeconds(DelayShow);
        }

        ActivateGameObject(Enable);
    }
    #endregion

    /// <summary>
    /// 激活游戏物体
    /// </summary>
    /// <param name="enable"></param>
    protected void ActivateGameObject(bool enable)
    {
        foreach (var obj in TargetObjects)
        {
            obj.SetActive(enable);
        }
    }
}
