/*
 * While active, Escape quits; otherwise, once more than DelayTime seconds have passed since
 * entering, it switches to GameStateNames. The empty OnEnter keeps the base class from switching
 * at once.
 */
using UnityEngine;

/// <summary>
/// 处在退出游戏的等待界面，需要进行退出判断
/// </summary>
public class PreExitAction : EnterGameStateAction
{
    public float DelayTime;

    protected override void OnEnter()
    {
    }

    protected override void OnUpdate()
    {
        if (UnitySingleton<InputHelper>.Instance.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        else if (Time.time-EnterTime>DelayTime)
        {
            EnterGameState();
        }
    }
}
