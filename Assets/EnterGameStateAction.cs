/// <summary>
/// 进入状态切换
/// </summary>
public class EnterGameStateAction : GameStateAction
{
    /// <summary>
    /// Target state paths, applied one after another in array order when the action fires.
    /// </summary>
    public string[] GameStateNames;

    #region GameStateAction
    protected override void OnEnter()
    {
        EnterGameState();
    }
    #endregion


    public void EnterGameState()
    {
        //修改状态为进入游戏下的state状态
        foreach (var name in GameStateNames)
        {
            ChangeGameState(Manager, name);
        }
    }

    /// <summary>
    /// 改变游戏状态
    /// </summary>
    /// <param name="self"></param>
    /// <param name="gameStateName"></param>
    protected virtual void ChangeGameState(GameState self, string gameStateName)
    {
        // Virtual so subclasses can change how a name is applied; by default it passes the owning
        // state and the name to GameStateHelper.ChangeGameState.
        GameStateHelper.ChangeGameState(self, gameStateName);
    }
}
