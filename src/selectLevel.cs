/*
 * A level select button whose number comes from its child Text. Levels up to
 * GameInitScript.HighestLevel hide the lock and load the matching Level scene asynchronously on
 * click. Higher levels hide the number, stay locked and ignore clicks.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class selectLevel : MonoBehaviour, IPointerClickHandler
{
    int level;
    public bool isLock;
    void Start()
    {
        level = Convert.ToInt32(GetComponentInChildren<Text>().text);
        if (level <= GameInitScript.HighestLevel)
        {
            transform.FindChild("lock").gameObject.SetActive(false);
            isLock = false;
        }
        else
        {
            transform.FindChild("Text").gameObject.SetActive(false);
            isLock = true;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isLock)
        {
            Application.LoadLevelAsync("Level" + level);
        }
    }
}
