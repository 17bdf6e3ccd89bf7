// Small replacement for FingerGestures: the component whose enabled flag turns swipes on, and the
// gestures that the host's touch screen sends as OnSwipe and OnTap.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { Right, Left, Up, Down }
}

public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction;
}

public class TapGesture { }
