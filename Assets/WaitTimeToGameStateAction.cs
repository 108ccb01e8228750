/*
 * Switches to GameStateNames delayTime seconds after entering; leaving first cancels the pending
 * switch.
 */
using UnityEngine;
using System.Collections;

public class WaitTimeToGameStateAction : EnterGameStateAction
{
    public float delayTime;

    protected override void OnEnter()
    {
        StartCoroutine("Wait");
    }

    protected override void OnLeave()
    {
        StopCoroutine("Wait");
    }


    private IEnumerator Wait()
    {
        // With delayTime of zero or less there is no yield, so the switch runs inside OnEnter
        // itself.
        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        EnterGameState();
    }
}
