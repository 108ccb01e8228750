/*
 * Moves the switch to the target states from entering to leaving: OnEnter does nothing, and
 * OnLeave calls EnterGameState.
 */
using UnityEngine;

public class EnterGameStateWhenExitAction : EnterGameStateAction
{
    protected override void OnEnter()
    {
        
    }

    protected override void OnLeave()
    {
        //进入目标状态
        EnterGameState();
    }
}
