/*
 * Steps through its children in sortedStates order, holding the position in currentStateIndex,
 * where -1 means none entered yet. Each step enters the child by name, so the GameStateUnique
 * rules leave the previous child first; with Loop set, stepping past either end wraps around.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// 串行的唯一状态
/// </summary>
public class GameStateSerialUnique : GameStateUnique
{


    /// <summary>
    /// 是否循环
    /// </summary>
    public bool Loop = false;

    int currentStateIndex = -1;

    public  void ResetGameState()
    {
        currentStateIndex = -1;
        if (LastEnterState != null)
        {
            LastEnterState.Leave();
        }
        LastEnterState = null;
    }


    /// <summary>
    /// 进入下一个状态
    /// </summary>
    public void NextGameState()
    {
        // Without Loop, stepping past the last child leaves the index at Count, so EnterGameState
        // does nothing and the last child stays entered.
        Next();
        EnterGameState(currentStateIndex);

    }


    /// <summary>
    /// 进入上一个状态
    /// </summary>
    public void PrevGameState()
    {
        // Example with three children and Loop: from index 0 the index is set to 3, then
        // decremented to 2, the last child. Without Loop, 0 becomes -1 and nothing is entered.
        if (Loop && !CanPrevious())
        {
            currentStateIndex = sortedStates.Count;
        }
        currentStateIndex--;
        EnterGameState(currentStateIndex);
    }

    /// <summary>
    /// 进入当前状态
    /// </summary>
    public void CurrentGameState()
    {
        // Before the first step or past the end, this restarts at the first child.
        if (currentStateIndex == -1 || currentStateIndex >= sortedStates.Count)
        {
            currentStateIndex = 0;
        }
        EnterGameState(currentStateIndex);
    }

    /// <summary>
    /// 开始进入下一状态
    /// </summary>
    public void InitGameState()
    {
        currentStateIndex = 0;
        EnterGameState(currentStateIndex);
    }

    protected void EnterGameState(int index)
    {
        if (index < 0 || index >= sortedStates.Count)
        {
            return;
        }

        string stateName = sortedStates.ElementAt(index).Key;
        EnterChildState(stateName);
    }

    /// <summary>
    /// 重新播放当前动作
    /// </summary>
    public void RePlay()
    {
        if (currentStateIndex < 0 || currentStateIndex >= sortedStates.Count)
        {
            return;
        }
        GameState state = sortedStates.ElementAt(currentStateIndex).Value;
        state.Enter();
        LastEnterState = state;

    }

    /// <summary>
    /// 是否能进入下一动作
    /// </summary>
    public bool CanNext()
    {
        return (currentStateIndex < sortedStates.Count) ? true : false;
    }

    /// <summary>
    /// 是否能进入上一动作
    /// </summary>
    public bool CanPrevious()
    {
        return (currentStateIndex > 0) ? true : false;
    }

    /// <summary>
    /// 是否能重新播放当前动作
    /// </summary>
    public bool CanRePlay()
    {
        return (currentStateIndex >= 0 && currentStateIndex < sortedStates.Count) ? true : false;
    }

    /// <summary>
    /// 记录下一下
    /// </summary>
    public void Next()
    {
        // CanNext tests the incremented index: with three children, going from 2 to 3 wraps to 0
        // under Loop.
        currentStateIndex++;
        if (Loop)
        {
            if (!CanNext())
            {
                currentStateIndex = 0;
            }
        }
        else
        {
            if (!CanNext())
            {
                return;
            }
        }

    }

    public int CurrentStateIndex()
    {
        return currentStateIndex;
    }

    public GameState CurrentState()
    {
        // Needs a valid index; ElementAt throws for -1 or Count.
        return sortedStates.ElementAt(currentStateIndex).Value;
    }
}
