/*
 * Enters its target game state on a tap, subscribing to InteractionManager taps 0.1 seconds after
 * entry.
 */
using UnityEngine;
using System.Collections;

public class TapChangeGameStateAction : EnterGameStateAction
{

    protected override void OnEnter()
    {
        
        StartCoroutine("Delay");
    }

    protected override void OnLeave()
    {
        // Stopping the coroutine keeps a leave inside the delay from subscribing afterwards;
        // removing a handler that was never added has no effect.
        StopCoroutine("Delay");
        UnitySingleton<InteractionManager>.Instance.HandleOnTap -= HandleOnTap;
    }

    IEnumerator Delay() {
        //等稍后，防止进入状态的点击事件触发离开状态的点击事件
        yield return new WaitForSeconds(0.1f);
        //Start listening
        UnitySingleton<InteractionManager>.Instance.HandleOnTap += HandleOnTap;
    }

    protected virtual void HandleOnTap(TapGesture gesture)
    {
        Debug.Log(name + " HandleOnTap");
        EnterGameState();
    }

}
