/*
 * Shows a prompt while its state is active, preferring a non-empty ActivateHelper.LastPromptMsg
 * over msg; leaving hides it.
 */
using UnityEngine;

public class PromptAction : GameStateAction
{
    public string msg;

    protected override void OnEnter()
    {
        UnitySingleton<PromptManager>.Instance.ShowMsg(!string.IsNullOrEmpty(ActivateHelper.LastPromptMsg) ? ActivateHelper.LastPromptMsg : msg);
    }

    protected override void OnLeave()
    {
        UnitySingleton<PromptManager>.Instance.HideMsg();   
    }
}
