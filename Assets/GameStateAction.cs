using UnityEngine;

/// <summary>
/// 游戏状态动作 可以挂载多个，基本的原则是挂载在GameState物体上
/// Active属性控制该状态是否有效，场蔬菜时间没有数据，可能不需要这个属性
/// </summary>
public class GameStateAction : MonoBehaviour
{
    /// <summary>
    /// Set by Enter and cleared by Leave. Update only forwards to OnUpdate while it is true.
    /// </summary>
    public bool Active;

    /// <summary>
    /// 对应管理者
    /// 没有Parent 因为，Action并不挂载到GameState的节点下
    /// 反而，基本的原则是挂载在GameState物体上
    /// </summary>
    public GameState Manager { get; set; }
	
    /// <summary>
    /// 进入该状态的时间
    /// </summary>
    public float EnterTime { get; private set; }


    #region Unity
    protected virtual void Update()
    {
        if (!Active)
        {
            return;
        }

        OnUpdate();
    }
    #endregion

    protected virtual void OnUpdate()
    {
        
    }



    /// <summary>
    /// 进入游戏状态，调用进入行为
    /// </summary>
    public virtual void Enter()
    {
        Active = true;
        // Time at which the state was entered; PreExitAction uses it for its timeout.
        EnterTime = Time.time;
        OnEnter();
    }

    /// <summary>
    /// 进入游戏状态假行为
    /// </summary>
    protected virtual void OnEnter()
    {
    }

    public virtual void Leave()
    {
        Active = false;
        OnLeave();
    }

    /// <summary>
    /// 离开游戏状态假行为
    /// </summary>
    protected virtual void OnLeave()
    {
    }
    
    /// <summary>
    /// 重置 
    /// </summary>
    public virtual void Reset()
    {
        OnReset();
    }

    /// <summary>
    /// 重置游戏状态假行为
    /// </summary>
    protected virtual void OnReset()
    {
    }
}
