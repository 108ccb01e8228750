/*
 * On click, performs the base level-loading click, then shows promptGO for showTime seconds before
 * hiding it again; with no promptGO assigned, the coroutine ends at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;


public class FirstActivatePrompt : LoadLevelOnClick
{

    public GameObject promptGO;

    public float showTime = 3.0f;


    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        StartCoroutine("Prompting");
    }

    IEnumerator Prompting()
    {
        if (promptGO == null) {
            yield break;
        }
        promptGO.SetActive(true);
        yield return new WaitForSeconds(showTime);
        promptGO.SetActive(false);
    }
}
