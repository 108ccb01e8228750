/*
 * Steps through sortedStates with next and previous buttons, wrapping at both ends, and enters the
 * first state 0.1 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ModelShowController : GameStateUnique
{
    public Button NextModelButton;
    public Button PrevModelButton;

    private int currentModelIndex = 0;

    void Start()
    {
        NextModelButton.onClick.AddListener(OnClick_Next);
        PrevModelButton.onClick.AddListener(OnClick_Prev);

        Invoke("Init", 0.1f);
    }

    void Init ()
    {
        if (sortedStates.Count == 0)
        {
            return;
        }
        // Enters the first key. currentModelIndex is already 0, so the buttons continue from
        // there.
        ChangeGameState(sortedStates.ElementAt(0).Key);
    }

    void OnClick_Next()
    {
        currentModelIndex++;
        ChangeModel();
    }

    void OnClick_Prev()
    {
        currentModelIndex--;
        ChangeModel();
    }

    void ChangeModel ()
    {
        // Wraps the index; for example, with three states, 3 becomes 0 and -1 becomes 2.
        if (currentModelIndex >= sortedStates.Count)
        {
            currentModelIndex = 0;
        }
        else if (currentModelIndex < 0)
        {
            currentModelIndex = sortedStates.Count - 1;
        }

        ChangeGameState(sortedStates.ElementAt(currentModelIndex).Key);
    }
}
