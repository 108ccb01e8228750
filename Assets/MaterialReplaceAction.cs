/*
 * Entering its state swaps the target object's renderer material for ReplaceMaterial.
 */
using UnityEngine;

/// <summary>
/// 替换材质球
/// </summary>
public class MaterialReplaceAction : GameStateAction
{
    public GameObject TargetObject;
    public Material ReplaceMaterial;

    protected override void OnEnter()
    {
        TargetObject.renderer.material = ReplaceMaterial;
    }
}
