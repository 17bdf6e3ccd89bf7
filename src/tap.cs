/*
 * Turns a TapGesture message into a half switch by setting changeBegan on the controlled object's
 * sepHeroRoll; objects without that component ignore taps.
 */
using UnityEngine;

public class tap : MonoBehaviour
{
    GameObject obj;
    private Vector3 pos;
    private Camera mainCamera;
    // Use this for initialization
    void Start()
    {
        mainCamera = Camera.main;
    }

    void OnTap(TapGesture gesture)
    {

        // moveButton.objInControl must be set before the first tap arrives.
        obj = moveButton.objInControl;
        if (obj.GetComponent<sepHeroRoll>())
            obj.GetComponent<sepHeroRoll>().changeBegan = true;
    }


    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }
}
