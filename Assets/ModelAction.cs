/*
 * Forwards a mouse release on this object to the ModelController that set itself as Controller.
 */
using UnityEngine;

public class ModelAction : MonoBehaviour
{
    public ModelController Controller { get; set; }

    void OnMouseUp()
    {
        if (Controller != null)
        {
            Controller.DoModelClick();
        }
    }
}
