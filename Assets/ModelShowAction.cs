/*
 * Shows this GameObject while its game state is entered and hides it on leave, starting hidden
 * when defaultHide is set.
 */
using UnityEngine;

public class ModelShowAction : GameStateAction
{
    public bool defaultHide = true;

    void Start()
    {
        if (defaultHide)
        {
            gameObject.SetActive(false);
        }
    }

    protected override void OnEnter()
    {
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
    }

    protected override void OnLeave()
    {
        if (gameObject.activeSelf == true)
        {
            gameObject.SetActive(false);
        }
    }
}
