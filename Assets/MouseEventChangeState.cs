/*
 * Logs and switches to the configured game state when a mouse click on this object's collider is
 * released.
 */
using UnityEngine;

public class MouseEventChangeState : MonoBehaviour {
	
	public string MouseDownGameState;

    void OnMouseUp()
    {
        Debug.Log(string.Format("{0} OnMouseUp", name));
        GameStateHelper.ChangeGameState(MouseDownGameState);
    }
}
