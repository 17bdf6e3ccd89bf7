/*
 * Sets ShowGuide.show on start, and the Escape key toggles the quit dialog object on or off.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {

    public GameObject quitGameObj;
	void Start () {
        ShowGuide.show = true;
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quitGameObj.SetActive(! quitGameObj.activeInHierarchy);
        }
	}

}
