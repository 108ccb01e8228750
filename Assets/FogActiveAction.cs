/*
 * Sets scene fog to enable on entry; on leave, if resetWhenExit is set, sets the opposite value.
 */
using UnityEngine;

public class FogActiveAction : GameStateAction
{


	public bool enable;
	public bool resetWhenExit;

    protected override void OnEnter()
    {
        RenderSettings.fog = enable;
    }

    protected override void OnLeave()
    {
        if (resetWhenExit) {
			RenderSettings.fog = !enable;
		}
    }
}
