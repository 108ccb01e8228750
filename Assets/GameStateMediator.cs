/*
 * On Start, registers the GameState on the same object as a root in GameStateHelper under the
 * object's name, links it back to this mediator and optionally enters it; OnDestroy unregisters
 * that name.
 */
using UnityEngine;

/// <summary>
/// 状态管理物体
/// </summary>
public class GameStateMediator : MonoBehaviour
{


    /// <summary>
    /// 是否自动进行第一状态
    /// </summary>
    public bool isAutoEnter = false;

    public GameState Root
    {
        get;
        private set;
    }

    // Use this for initialization
    void Start()
    {
        Root = GetComponent<GameState>();
        if (Root != null)
        {
            Root.Mediator = this;
            GameStateHelper.Register(name, Root);
            if (isAutoEnter)
            {
                Root.Enter();
            }
        }
    }



    void OnDestroy()
    {
        GameStateHelper.UnRegister(name);
    }
}
