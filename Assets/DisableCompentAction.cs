/*
 * Disables a behaviour, looked up on BehaviourObject by type name in Start, while its state is
 * active, and enables it again on leaving.
 */
using UnityEngine;

public class DisableCompentAction : GameStateAction
{
    public GameObject BehaviourObject;
    public string BehaviourName;

    private MonoBehaviour behaviour;

    void Start()
    {
        behaviour = BehaviourObject.GetComponent(BehaviourName) as MonoBehaviour;
    }

    #region GSAction
    protected override void OnEnter()
    {
        behaviour.enabled = false;
    }

    protected override void OnLeave()
    {
        behaviour.enabled = true;
    }
    #endregion
}
