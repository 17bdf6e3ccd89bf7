/*
 * On click, copies the phone number input field's text into the static phoneNum for other code to
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetVerifCodeBtn : MonoBehaviour,IPointerClickHandler {
    public InputField Input_phoneNum;
    public static string phoneNum;
    public void OnPointerClick(PointerEventData eventdata)
    {
        phoneNum = Input_phoneNum.text;
    }
}
