using UnityEngine;

/// <summary>
/// 状态任务
/// </summary>
public class GameStateTask : GameState
{

    /// <summary>
    /// 任务是否完成
    /// </summary>
    /// <value>
    /// true if this instance is finish; otherwise, false.
    /// </value>
    public bool IsFinish
    {
        // Set only by Finish and cleared by Reset on every Enter.
        protected set;
        get;
    }

    /// <summary>
    /// 标记任务完成
    /// </summary>
    public virtual void Finish()
    {
        // Set before notifying the parent, so the parent's scan in ChildStateFinish sees this
        // child as done.
        IsFinish = true;

        //通知父状态，此动作完成
        if (Parent != null && Parent is  GameStateTask) {
            GameStateTask stateTask = Parent as GameStateTask;
            stateTask.ChildStateFinish(this);
        }

        OnFinish();

    }

    /// <summary>
    /// 完成时的处理
    /// </summary>
    public virtual void OnFinish()
    {
        // Inside a serial parent, finishing one child moves on to its next sibling.
        GameStateSerialUnique p = Parent as GameStateSerialUnique;
        if (p != null)
        {
            p.NextGameState();
        }
    }

    /// <summary>
    /// 子状态完成
    /// </summary>
    /// <param name="state">State.</param>
    public virtual void ChildStateFinish(GameStateTask state)
    {
        foreach (GameState childState in sortedStates.Values) {
            GameStateTask childTaskState = childState as GameStateTask;
            if (childTaskState == null) {
                // 若不是任务状态，当作完成处理
                continue;
            }
            if (!childTaskState.IsFinish) {
                //未完成
                return;
            }
        }
        Finish();
    }

    /// <summary>
    /// 动作完成
    /// </summary>
    public virtual void ChildActionFinish()
    {
        // Only GameStateActionTask actions can block completion; with none of them, the task
        // finishes at once.
        foreach (GameStateAction action in actions) {
            GameStateActionTask actionTask = action as GameStateActionTask;
            if (actionTask != null && !actionTask.IsFinish) {
                return;
            }
        }
        Finish();
    }

    /// <summary>
    /// 重置为未完成
    /// </summary>
    public virtual void Reset()
    {
        IsFinish = false;
    }

    /// <summary>
    /// 每次进入任务，都重置
    /// </summary>
    public override void Enter()
    {
        // Reset runs before base.Enter, so a task that finishes while it is being entered keeps
        // IsFinish true.
        Reset();
        base.Enter();
    }
}
