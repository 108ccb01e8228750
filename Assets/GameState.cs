/*
 * A node in a tree of game states built from the scene hierarchy. In Awake each state registers
 * its child GameState objects by name and sets itself as Manager on the GameStateAction components
 * of its own object. Paths such as "Main/Click" are resolved one segment per level by
 * ChangeGameState and GetGameState. Entering a child sets it Active, notifies GameStateHelper and
 * runs Enter on its enabled actions; leaving does the reverse with Leave.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour
{
    /// <summary>
    /// 是否激活状态
    /// </summary>
    public bool Active;
    /// <summary>
    /// 当前状态的行为
    /// </summary>
    protected GameStateAction[] actions;

    /// <summary>
    /// 该状态下的所有子状态
    /// </summary>
    protected SortedDictionary<string,GameState> sortedStates = new SortedDictionary<string, GameState>();

    public GameStateMediator Mediator { get; set; }

    public GameState Parent { get; set; }

    /// <summary>
    /// 最后一次进入的状态
    /// </summary>
    public GameState LastEnterState { get; protected set; }

    /// <summary>
    /// 完整状态名称(从root节点到当前节点的名字，以/分割，如主游戏界面/自已绘制/点击/完成/结果/等待中)
    /// </summary>
    private string fullStateName = string.Empty;

    #region Unity
    protected virtual void Awake()
    {
        //收集子游戏状态
        foreach (Transform child in transform)
        {
            GameState childState = child.GetComponent<GameState>();
            if (childState != null)
            {
                // Parent is set only here, by the parent's Awake. Child names must be unique,
                // because SortedDictionary.Add throws on a duplicate key.
                childState.Parent = this;
                //把节点按ASCII码排序，以便在自动影响成一系列状态
                sortedStates.Add(childState.name, childState);
            }
        }

        //收集所有GameStateAction
        actions = GetComponents<GameStateAction>();
        foreach (GameStateAction action in actions)
        {
            // Actions reach their state through Manager, so it is set on every action component of
            // this object.
            action.Manager = this;
        }
    }
    #endregion

    /// <summary>
    /// 改变游戏状态方法
    /// </summary>
    /// <param name="stateName"></param>
    public virtual void ChangeGameState(string stateName)
    {
        int index = stateName.IndexOf("/");
        // With index > 0, "Main/Click" splits into "Main" and "Click", and "Click" is forwarded to
        // the child Main. An unknown first segment is ignored without a warning. A leading "/"
        // gives index 0, so the whole text is treated as one child name.
        if (index > 0)
        {
            string first = stateName.Substring(0, index);
            string last = stateName.Substring(index + 1);
            if (sortedStates.ContainsKey(first))
            {
                //查找下级游戏状态
                GameState next = sortedStates[first];
                next.ChangeGameState(last);
            }
        }
        else
        {
            //没有“/”分隔符
            EnterChildState(stateName);
        }
    }

    /// <summary>
    /// 进入子游戏状态
    /// </summary>
    /// <param name="stateName"></param>
    public virtual void EnterChildState(string stateName)
    {
        //查询是否存在该状态
        if (!sortedStates.ContainsKey(stateName))
        {
            return;
        }

        //执行进入前的方法
        if (BeforeEnterChildState(stateName))
        {
            //进入该状态
            GameState state = sortedStates[stateName];
            state.Enter();

            //改变上次进入的状态
            LastEnterState = state;

            //执行进入后的方法
            AfterEnterChildState();
        }
    }

    /// <summary>
    /// 子游戏进入前的方法
    /// </summary>
    /// <returns></returns>
    protected virtual bool BeforeEnterChildState(string stateName)
    {
        return true;
    }

    /// <summary>
    /// 子游戏进入后的方法
    /// </summary>
    /// <returns></returns>
    protected virtual void AfterEnterChildState()
    {
        //激活调整至此，因为在父状态前不容易查找状态名称
        Active = true;
    }

    /// <summary>
    /// 激活当前游戏状态
    /// </summary>
    public virtual void Enter()
    {
        //激活调整至此，因为在父状态前不容易查找状态名称
        Active = true;

        //记录进入状态历史
        GameStateHelper.EnterStateNotify(this);

        OnEnter();
    }

    protected virtual void OnEnter()
    {
        foreach (GameStateAction action in actions)
        {
            //未起用不设置
            if (!action.enabled)
            {
                // Disabled action components are skipped on enter, and likewise on leave.
                continue;
            }

            action.Enter();
        }
    }

    /// <summary>
    /// 离开当前游戏状态
    /// </summary>
    public virtual void Leave()
    {
        Active = false;

        //记录离开状态历史
        GameStateHelper.LeaveStateNotify(this);

        OnLeave();
    }

    protected virtual void OnLeave()
    {
        foreach (GameStateAction action in actions)
        {
            //未起用不设置
            if (!action.enabled)
            {
                continue;
            }

            action.Leave();
        }
    }

    /// <summary>
    /// 获取完成状态名称
    /// 这里算法效率比较低，因为都是倒序，有优化的空间
    /// 但是觉得直接取对象的名字更直观
    /// </summary>
    /// <returns></returns>
    public string GetFullStateName()
    {
        // Built once and cached, so later changes to names or parents are not reflected. The root
        // is left out: under Root/Main/Click, Click returns "Main/Click", and a direct child of
        // the root returns only its own name.
        if (fullStateName == string.Empty)
        {
            string name = gameObject.name;

            GameState grand = Parent;
            //忽略根节点
            while (grand != null && grand.Parent != null)
            {
                name = grand.gameObject.name + "/" + name;
                grand = grand.Parent;
            }

            fullStateName = name;
        }

        return fullStateName;
    }

    public GameState GetGameState(string stateName)
    {
        int index = stateName.IndexOf("/");
        // Walks the path the same way as ChangeGameState but returns the state instead of entering
        // it; any missing segment ends in a warning and null.
        if (index > 0)
        {
            //以“/”分隔符
            string first = stateName.Substring(0, index);
            string last = stateName.Substring(index + 1);
            if (sortedStates.ContainsKey(first))
            {
                GameState next = sortedStates[first];
                return next.GetGameState(last);
            }
        }
        else
        {
            if (sortedStates.ContainsKey(stateName))
            {
                return sortedStates[stateName];
            }
        }

        Debug.LogWarning("Not Find GameState:" + stateName);
        return null;
    }
}
