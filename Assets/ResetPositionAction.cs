/*
 * Records target's world position in Start and puts the target back there each time the state is
 * entered.
 */
using UnityEngine;

public class ResetPositionAction : GameStateAction
{
    public GameObject target;
    private Vector3 originPosition;


    void Start()
    {
        originPosition = target.transform.position;
    }

    protected override void OnEnter()
    {
        target.transform.position = originPosition;
    }
}
