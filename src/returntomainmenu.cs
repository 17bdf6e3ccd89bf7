/*
 * On click, passes the loading of the BeginMenu scene to MyInvoke.Delay with a 0.2-second delay.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class returntomainmenu : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        StartCoroutine(MyInvoke.Delay(() => { Application.LoadLevel("BeginMenu"); }, 0.2f));
    }
}
