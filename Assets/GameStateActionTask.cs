/// <summary>
/// 游戏状态动作任务
/// </summary>
public class GameStateActionTask : GameStateAction
{
    /// <summary>
    /// 动作任务是否结束
    /// </summary>
    public bool IsFinish;

    /// <summary>
    /// Resets IsFinish before base.Enter runs, so OnEnter always sees a task that has not finished.
    /// </summary>
    public override void Enter()
    {
        //重置任务状态
        Reset();
        //继续进入
        base.Enter();
    }

    /// <summary>
    /// 完成该动作任务
    /// </summary>
    public virtual void Finish()
    {
        IsFinish = true;
        //如果有管理器，通知
        GameStateTask task=Manager as GameStateTask;
        if (task != null)
        {
            task.ChildActionFinish();
        }
    }

    /// <summary>
    /// 重置动作状态
    /// </summary>
    public override void Reset()
    {
        //未完成
        IsFinish = false;
    }
}
