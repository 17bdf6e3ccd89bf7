using UnityEngine;
using UnityEngine.UI;

public class UIBlink : MonoBehaviour
{
    MaskableGraphic blinkObject;
    float speed = 2.5f;

	// Use this for initialization
	void Start ()
	{
	    blinkObject = GetComponent<MaskableGraphic>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Alpha is |sin(t·2.5)|, one pulse about every 1.26 s. Real time keeps it blinking while
        // paused. The color is forced to white.
        blinkObject.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * speed)));
	}
}
