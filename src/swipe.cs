/*
 * Turns each swipe gesture into one move for the object named by moveButton.objInControl. It sets
 * the matching direction flag on that object's roll component, or on its sepHeroRoll when it has
 * no roll. The target is read again on every swipe, so a change of controlled piece takes effect
 * at once.
 */
using UnityEngine;

public class swipe : MonoBehaviour
{
    private GameObject obj;

    void Start()
    {
        obj = moveButton.objInControl;
    }

    void OnSwipe(SwipeGesture gesture)
    {
        obj = moveButton.objInControl;
        FingerGestures.SwipeDirection direction = gesture.Direction;
        if (direction == FingerGestures.SwipeDirection.Right)
        {
            // An object with a roll component gets the flag there, even if it also has
            // sepHeroRoll.
            if (obj.GetComponent<roll>())
                obj.GetComponent<roll>().rightBtn = true;
            else
                obj.GetComponent<sepHeroRoll>().rightBtn = true;
        }

        if (direction == FingerGestures.SwipeDirection.Left)
        {
            if (obj.GetComponent<roll>())
                obj.GetComponent<roll>().leftBtn = true;
            else
                obj.GetComponent<sepHeroRoll>().leftBtn = true;
        }
        if (direction == FingerGestures.SwipeDirection.Up)
        {
            if (obj.GetComponent<roll>())
                obj.GetComponent<roll>().upBtn = true;
            else
                obj.GetComponent<sepHeroRoll>().upBtn = true;
        }

        if (direction == FingerGestures.SwipeDirection.Down)
        {
            if (obj.GetComponent<roll>())
                obj.GetComponent<roll>().downBtn = true;
            else
                obj.GetComponent<sepHeroRoll>().downBtn = true;
        }
    }
}
