/*
 * Keeps a static table of root states by name and resolves slash-separated paths against it:
 * "/Main/A/B" splits into root "Main" and sub-path "A/B", which the root's own ChangeGameState or
 * GetGameState handles. The two-argument ChangeGameState also accepts "../" prefixes, which climb
 * to the parent, and bare names, which enter a child of self. Enter and leave notifications are
 * forwarded to the static notify events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// GameState 的快捷操作帮助类
/// </summary>
public static class GameStateHelper
{

    public static Action<GameState> OnEnterStateNotify;//进入某状态的回调
    public static Action<GameState> OnLeaveStateNotify;//离开某状态的回调

    static Action<GameState, string> rb;

    /// <summary>
    /// 所有根状态
    /// 目前只允许一个父状态
    /// </summary>
    static Dictionary<string, GameState> roots = new Dictionary<string, GameState>();

    /// <summary>
    /// 注册父状态
    /// </summary>
    public static void Register(string rootName, GameState rootGameState)
    {
        // A key whose stored state compares equal to null is replaced; a live one is kept, and the
        // new registration is dropped with a warning.
        if (roots.ContainsKey(rootName))
        {
            if (roots[rootName] == null)
            {
                roots.Remove(rootName);
            }
            else
            {
                Debug.LogWarning("GameStateHelper:Repeat register.");
                return;
            }
        }
        roots.Add(rootName, rootGameState);
    }

    /// <summary>
    /// 注销父状态
    /// </summary>
    public static void UnRegister(string rootName)
    {
        if (!roots.ContainsKey(rootName))
        {
            Debug.LogWarning("GameStateHelper:Repeat register.");
            return;
        }
        roots.Remove(rootName);
    }


    public static void ChangeGameState(string gameStateName)
    {

        FindRootGameState(gameStateName, (rootGameState, otherName) =>
        {
            rootGameState.ChangeGameState(otherName);
        });
    }

    public static void ChangeGameState(GameState self, string gameStateName)
    {
        if (string.IsNullOrEmpty(gameStateName))
        {
            return;
        }

        // Example: self at state X with "../Y" recurses on X.Parent with "Y". The length test
        // needs more than three characters, so "../" alone falls through to the child branch.
        if (self != null && gameStateName.Length > 3 && gameStateName.Substring(0, 3) == "../")
        {
            ChangeGameState(self.Parent, gameStateName.Substring(3));
        }
        else if (self == null || gameStateName[0] == '/')
        {
            ChangeGameState(gameStateName);
        }
        else
        {
            self.EnterChildState(gameStateName);
        }
    }

    public static void EnterStateNotify(GameState self)
    {
        if (self == null)
        {
            return;
        }
        if (OnEnterStateNotify != null)
        {
            OnEnterStateNotify(self);
        }
    }

    public static void LeaveStateNotify(GameState self)
    {
        if (self == null)
        {
            return;
        }
        if (OnLeaveStateNotify != null)
        {
            OnLeaveStateNotify(self);
        }
    }

    public static GameState GetGameState(string gameStateName)
    {
        GameState return_state = null;

        FindRootGameState(gameStateName, (rootGameState, otherName) =>
        {
            return_state = rootGameState.GetGameState(otherName);
        });

        return return_state;
    }

    public static void FindRootGameState(string gameStateName, Action<GameState, string> next)
    {
        if (string.IsNullOrEmpty(gameStateName))
        {
            return;
        }
        if (gameStateName[0] == '/')
        {
            gameStateName = gameStateName.Substring(1);
        }
        // A path with no slash after the optional leading one names no sub-state and is ignored:
        // "/Main" does nothing, while "/Main/A" reaches root Main with "A".
        int index = gameStateName.IndexOf("/");
        if (index == -1)
        {
            return;
        }
        string rootName = gameStateName.Substring(0, index);
        string subPath = gameStateName.Substring(index + 1);
        if (!roots.ContainsKey(rootName))
        {
            return;
        }
        GameState rootGameState = roots[rootName];
        if (rootGameState == null)
        {
            return;
        }
        // Every failure above returns without calling next, so GetGameState then returns null.
        next(rootGameState, subPath);

    }
}
