/*
 * Entering the state spawns the pooled prefab at itemPath under itemParent, at zero local
 * position.
 */
using UnityEngine;
using PathologicalGames;

public class PoolCreateItemAction : GameStateAction
{
    public Transform itemParent;//生成特效的父物体
    public string itemPath;//生成特效的路径

    protected override void OnEnter()
    {
        UnitySingleton<PoolManagerHelper>.Instance.SpawnAndCacheInstane(itemPath, itemParent, null);
    }
}
