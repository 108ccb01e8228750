/*
 * Allows one entered child at a time, leaving LastEnterState before entering another child and
 * when this state itself is left.
 */
using UnityEngine;

/// <summary>
/// 保证唯一性的GameState
/// 每次只允许进入一个子状态
/// 在进入子状态时，需要先离开上一个进入过的状态
/// </summary>
public class GameStateUnique : GameState
{

    /// <summary>
    /// 可重入
    /// 若子状态是最后进入过的子状态
    /// </summary>
    public bool CanReEnter;

    protected override bool BeforeEnterChildState(string stateName)
    {
        if (LastEnterState != null)
        {
            if (LastEnterState.name == stateName && !CanReEnter)
            {
                // Re-entering the current child is refused unless CanReEnter is set; if allowed,
                // the child is left and then entered again.
                return false;
            }
            LastEnterState.Leave();
        }

        return true;
    }

    protected override void OnLeave()
    {
        base.OnLeave();
        if (LastEnterState != null)
        {
            LastEnterState.Leave();
            LastEnterState = null;
        }
    }

}
