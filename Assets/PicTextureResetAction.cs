/*
 * With isForceReset on, this state resets every target in TextureObjectManager on entering and
 * leaving and ignores tracking events. Otherwise each found trackable is matched by GameObject
 * against TextureObjectManager's texture objects. A match whose m_Change is false jumps straight
 * to that trackable's drawing state.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// 如果已经显示（Change==false），则在ImageTargetFound时重新到绘画GameState
/// </summary>
public class PicTextureResetAction : GameStateAction
{
    public bool isForceReset = false;

    void Start()
    {
        UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingFoundAction += OnTrackingFoundAction;
    }

    protected override void OnEnter()
    {
        if (isForceReset)
        {
            TextureObjectManager.Instance.ResetAllTarget();
        }
    }

    protected override void OnLeave()
    {
        if (isForceReset)
        {               
            TextureObjectManager.Instance.ResetAllTarget();   
        }
    }

    void OnTrackingFoundAction(TrackableBehaviour trackableBehaviour)
    {
        if (isForceReset)
        {
            return;
        }

        //如果该物体已经显示(没有移动过)
        var trackableObject = trackableBehaviour.gameObject;

        foreach (var item in TextureObjectManager.Instance.m_TextureObjects)
        {
            // The match is by GameObject reference, not by name.
            if (trackableObject != item.m_ImageTarget) continue;

            // Matches still flagged as changed keep the loop going; the first unchanged match ends
            // it.
            if (!item.m_Change)
            {
                GameStateHelper.ChangeGameState(string.Format("/Main/Drawing/{0}", trackableBehaviour.TrackableName));
                return;
            }
        }
    }
}
