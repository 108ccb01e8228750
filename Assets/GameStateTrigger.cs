/*
 * Runs a set of GameStateActions alongside a state elsewhere in the hierarchy: on each enter or
 * leave notification from GameStateHelper, it compares the state's full name with
 * TrackerGameStateName and, on a match, enters or leaves every action.
 */
using UnityEngine;

/// <summary>
/// 状态触发器
/// 当状态改变到 TrackerGameStateName 时触发，
/// 当状态退出 TrackerGameStateName 时关闭
/// </summary>
public class GameStateTrigger : MonoBehaviour
{

    /// <summary>
    /// 追踪状态名称
    /// </summary>
    public string TrackerGameStateName;

    /// <summary>
    /// 待执行的动作
    /// </summary>
    public GameStateAction[] Actions;

    // Use this for initialization
    void Start()
    {
        // An empty inspector array falls back to every GameStateAction component on this same
        // object.
        if (Actions.Length == 0)
        {
            Actions = GetComponents<GameStateAction>();
        }
        GameStateHelper.OnEnterStateNotify += OnEnterStateNotify;
        GameStateHelper.OnLeaveStateNotify += OnLeaveStateNotify;
    }

    void OnDestroy()
    {
        GameStateHelper.OnEnterStateNotify -= OnEnterStateNotify;
        GameStateHelper.OnLeaveStateNotify -= OnLeaveStateNotify;
    }

    void OnEnterStateNotify(GameState state)
    {
        // The comparison is exact string equality with the state's full name.
        if (TrackerGameStateName != state.GetFullStateName())
        {
            return;
        }

        foreach (GameStateAction action in Actions)
        {
            action.Enter();
        }
    }

    void OnLeaveStateNotify(GameState state)
    {
        if (TrackerGameStateName != state.GetFullStateName())
        {
            return;
        }

        foreach (GameStateAction action in Actions)
        {
            action.Leave();
        }
    }
}
