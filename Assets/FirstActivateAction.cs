/*
 * Loads its level on entry only while the app is not activated; activation counts if
 * ActivateHelper.IsActivate is set or PlayerPrefs holds Activate under FirstActiveateKey, which
 * ActivateApp writes.
 */
using UnityEngine;

public class FirstActivateAction : LoadLevelAction
{

    //激活标记
    public const string FirstActiveateKey = "FirstActivate";

    public const int Activate = 1;

    protected override void OnEnter()
    {
        if (!IsActivate())
        {
            base.OnEnter();
        }
    }


    static public void ActivateApp()
    {
        PlayerPrefs.SetInt(FirstActiveateKey, Activate);
    }

    static public bool IsActivate()
    {
        if (ActivateHelper.IsActivate) {
            return true;
        }
        if (!PlayerPrefs.HasKey(FirstActiveateKey) || (PlayerPrefs.GetInt(FirstActiveateKey) != Activate))
        {
            return false;
        }
        return true;
    }
}
