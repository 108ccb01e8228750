/*
 * Shows a message in a UI Text inside a panel, and on hide clears the text and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptManager : UnitySingleton<PromptManager>
{
    public GameObject panel;
    public Text text;

    public void ShowMsg(string msg)
    {
        text.text = msg;
        panel.SetActive(true);
    }

    public void HideMsg()
    {
        text.text = string.Empty;
        panel.SetActive(false);
    }
}
