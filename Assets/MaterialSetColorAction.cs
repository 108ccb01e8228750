/*
 * Entering its state sets the colour property named NameID on the target renderer's material to
 * TargetColor.
 */
using UnityEngine;

/// <summary>
/// 设置指定材质球颜色
/// </summary>
public class MaterialSetColorAction : GameStateAction
{
    public GameObject TargetObject;
    public string NameID;
    public Color TargetColor;

    protected override void OnEnter()
    {
        TargetObject.renderer.material.SetColor(NameID,TargetColor);
    }
}
