/*
 * On entering its state, waits MoveDelay seconds and then tweens MoveTarget's local position to
 * MoveToPosition over MoveDuration with MoveEase, calling OnMoveComplete at the end.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class MovePositionAction : GameStateAction
{
    public GameObject MoveTarget;

    /// <summary>
    /// 移动到目标位置
    /// </summary>
    public Vector3 MoveToPosition = Vector3.zero;

    /// <summary>
    /// 移动持续时间
    /// </summary>
    public float MoveDuration = 1f;

    /// <summary>
    /// 移动开始延迟
    /// </summary>
    public float MoveDelay;

    /// <summary>
    /// 移动动画类型
    /// </summary>
    public Ease MoveEase = Ease.Linear;

    protected override void OnEnter()
    {
        StartCoroutine("Move");
    }

    protected override void OnLeave()
    {
        // Leaving cancels only a move still in its delay; once the tween is created, it is not
        // stopped here.
        StopCoroutine("Move");
    }



    /// <summary>
    /// Virtual hook for subclasses; by default it only logs.
    /// </summary>
    protected virtual void OnMoveComplete()
    {
        Debug.Log("MovePositionAction OnMoveComplete");
    }

    private IEnumerator Move()
    {
        yield return new WaitForSeconds(MoveDelay);

        Tweener tweener = MoveTarget.transform.DOLocalMove(MoveToPosition, MoveDuration);
        tweener.SetEase(MoveEase);
        tweener.OnComplete(OnMoveComplete);
    }
}
