/*
 * Switches to the states in GameStateNames when Escape is pressed while its state is active; the
 * empty OnEnter keeps the base class from switching on entry.
 */
using UnityEngine;

/// <summary>
/// 等待退出动作
/// </summary>
public class WaitExitAction : EnterGameStateAction
{
    #region GameStateAction
    protected override void OnEnter()
    {
        //什么都不用做
    }

    protected override void OnUpdate()
    {
        //判断是否退出
        if (UnitySingleton<InputHelper>.Instance.GetKey(KeyCode.Escape))
        {
            EnterGameState();
        }
    }
    #endregion
}
